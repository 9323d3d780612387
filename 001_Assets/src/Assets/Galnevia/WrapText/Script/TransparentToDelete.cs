/*
 * Fades a set of renderers out after a delay, then destroys an object, optionally sending a
 * message first. Start saves each renderer's tint or main color into list_color, so list_color[i]
 * pairs with render[i]. After DestroyStartTime seconds, Update lowers every alpha by 0.05 each
 * DestroyTime/20 seconds, so a fully opaque color fades in twenty steps, about DestroyTime
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[Serializable]
public class MatColor
{
	public string colorType;
	public Color color;
	public int index;

	public MatColor()
	{
	}
}
[Serializable]
public class TransparentToDelete : MonoBehaviour {
	
	public float DestroyStartTime;
	public float DestroyTime;
	public int DestroyWhich;
	
	
	float	StartTime;
	float	TransparentTime;
	int		iState;
	
	public Renderer[] render;
	
	public List<MatColor> list_color;
	
	public GameObject notificationWhenFinish;
	public string functionName;
	
	public TransparentToDelete()
	{
		list_color = new List<MatColor>();
		functionName = string.Empty;
	}
	
	public virtual void Start ()
	{
		StartTime = Time.time;
		
		TransparentTime	= DestroyTime/20;
		
		// An empty render array falls back to every Renderer on this object and its children.
		if(render.Length==0)
			render = gameObject.GetComponentsInChildren<Renderer>();
		
		for(int i=0; i<render.Length; i++)
		{
			MatColor matColor = new MatColor();
			if(render[i].material.HasProperty("_TintColor"))
			{
				matColor.colorType = "_TintColor";
				matColor.color = render[i].material.GetColor("_TintColor");
			}
			else if(render[i].material.HasProperty("_Color"))
			{
				matColor.colorType = "_Color";
				matColor.color = render[i].material.GetColor("_Color");
			}
			else
				Debug.LogWarning(transform.root.gameObject.name + " the render [ "+render[i]+" ] can't transparent");
			// An entry is added even without a color property, which keeps the indices aligned;
			// its default alpha is 0, so Update skips it.
			list_color.Add(matColor);
		}
	}

	public virtual void Update ()
	{
		switch(iState)
		{
		case 0:
			if((Time.time - StartTime) > DestroyStartTime)
				iState ++;
			break;
		case 1:
			if((Time.time - StartTime)>=TransparentTime)
			{
				// iTmp ends at 1 if any renderer still has alpha left; -1 (nothing faded this
				// tick) or 0 (the last ones reached zero) ends the fade.
				int iTmp = -1;
				StartTime = Time.time;
				
					for(int i=0; i<render.Length; i++)
					{
						if(list_color[i].color.a > 0)
						{
							list_color[i].color.a-=0.05f;
							if(list_color[i].color.a>0)
								iTmp = 1;
							else
							{
								if(iTmp<1)
									iTmp = 0;
								list_color[i].color.a = 0;
							}
							render[i].material.SetColor(list_color[i].colorType, list_color[i].color);
						}
					}
				if(iTmp<=0)
				{
					if(notificationWhenFinish != null && functionName.Length>0)
						notificationWhenFinish.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
						// DestroyWhich 0 destroys this object, 1 its parent, 2 the root; other
						// values destroy nothing.
						if(DestroyWhich==0)
							Destroy(gameObject);
						else if(DestroyWhich==1)
							Destroy(gameObject.transform.parent.gameObject);
						else if(DestroyWhich==2)
							Destroy(transform.root.gameObject);
				}
			}
			break;
		}
	}

	public virtual void Main (){}
}
