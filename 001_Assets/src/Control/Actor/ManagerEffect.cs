/*
 * Loads effects by name and fires parabola particle bursts. CreateParticle loads the effect for a
 * name and for the name plus "_2" on first use, keeps each ParabolaParticleControl in its own
 * table, and reuses them on later calls.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
//--------------------------
public class ManagerEffect : MonoBehaviour{
	
	[System.NonSerialized]
	public static ManagerEffect Self;
	
	private Hashtable nameTable = new Hashtable();
	
	private Hashtable table_parabolaparticle1 = new Hashtable();
	private Hashtable table_parabolaparticle2 = new Hashtable();
	
	public virtual void Awake () {
		Self = this;
	}
	
	public virtual void Start () {
	}
	public virtual Component Create(string name){
		GameObject E_object = GameAssetLoad.LoadEffect(name);
		
		if(E_object == null){
			return null;
		}
		// Returns null when the effect can't be loaded.
		return E_object.GetComponent("EffectAI");
	}
	
	public virtual void CreateParticle(int count1,int count2,Vector3 pos_start,string particle_name){
		// Names of length 0 or 1 are ignored.
		if(particle_name.Length <= 1)
			return;
		
		GameObject E_object = null;

		// Only a missing entry causes a load, so each name is loaded once.
		if(table_parabolaparticle1[particle_name] == null){
			E_object = GameAssetLoad.LoadEffect(particle_name);
			table_parabolaparticle1[particle_name] = E_object.GetComponent(typeof(ParabolaParticleControl));
		}

		ParabolaParticleControl particle_ctrl = table_parabolaparticle1[particle_name] as ParabolaParticleControl;

		for(int i=0;i<count1;i++)
			particle_ctrl.InitParticle(pos_start);

		particle_ctrl.PlaySound();

		// For example, "spark" becomes "spark_2", which gets count2 particles; its sound is not
		// played.
		particle_name += "_2";

		if(table_parabolaparticle2[particle_name] == null){
			E_object = GameAssetLoad.LoadEffect(particle_name);
			table_parabolaparticle2[particle_name] = E_object.GetComponent(typeof(ParabolaParticleControl));
		}

		particle_ctrl = table_parabolaparticle2[particle_name] as ParabolaParticleControl;

		for(int i=0;i<count2;i++)
			particle_ctrl.InitParticle(pos_start);

	}
	
}
