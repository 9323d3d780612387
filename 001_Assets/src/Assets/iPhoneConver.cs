/*
 * Static helpers that map positions, offsets and rects between device screen coordinates and a GM2
 * coordinate space laid out at iPhone4 scale. The result depends on the static @base and on
 * MyDevice.Type. With an iPhone4 base, small devices halve or double values, and text positions
 * also shift y by 320. Other devices and an iPhone3 base mostly return the input unchanged.
 */
using UnityEngine;

[System.Serializable]
public class iPhoneConver : MonoBehaviour {

	[System.NonSerialized]
	static public ConverBase @base=ConverBase.iPhone4; //基礎對照點 

	[System.NonSerialized]
	static public int GM2ScreenHeight;
	[System.NonSerialized]
	static public int GM2ScreenWidth;
	[System.NonSerialized]
	static public float ScreenWidthScale;
	[System.NonSerialized]
	static public float ScreenHeightScale;

	//以下列函式轉換為同一個模式,所有關於螢幕座標的都會回傳 GM2的座標0920
	static public Vector2 ConverScreenPos(Vector2 pos) {
		// Example on a small device: (100, 50) becomes (200, 100). Other device types pass through
		// unchanged.
		if(MyDevice.Type == DEVICETYPE.iPhone || MyDevice.Type == DEVICETYPE.Android320x480) {
			pos = pos * 2;
		}
		else if(MyDevice.Type == DEVICETYPE.iPhone4 || MyDevice.Type == DEVICETYPE.Android480x800) {
			
		}
		else if(MyDevice.Type == DEVICETYPE.iPad){
		}
		return pos;
	}
	//以下轉換為螢幕座標 

	static public Vector2 CGM2TextPos(Vector2 pos){
		if(@base == ConverBase.iPhone3) { //BASE IPHONE3
		}
		else if(@base == ConverBase.iPhone4) { //BASE IPHONE4
			if( MyDevice.Type == DEVICETYPE.iPhone || MyDevice.Type == DEVICETYPE.Android320x480) {
				// 由大解析包含小解析可以直接寫,由小解析轉大解析則要,相除再加偏移.
				pos *= 0.5f;
				// Scaling comes first, then the offset: (200, 100) becomes (100, 50) and then
				// (100, 370). UCGM2TextPos undoes this in reverse order.
				pos.y = pos.y + 320;
			}

		}
		return pos;
	}
	// 大家只要用這個轉換就好了，他會自動把輸入的轉成螢幕座標
	static public float ScreenY_To_Gm2TextY(float y) {
		if(@base == ConverBase.iPhone3) { //BASE IPHONE3
		}
		else if(@base == ConverBase.iPhone4) { //BASE IPHONE4
			if( MyDevice.Type == DEVICETYPE.iPhone || MyDevice.Type == DEVICETYPE.Android320x480) {
				// 由大解析包含小解析可以直接寫,由小解析轉大解析則要,相除再加偏移.
				y = y + 320;
			}
			
		}
		return y;
	}
	
	static public Vector2 UCGM2TextPos(Vector2 pos){
		if(@base == ConverBase.iPhone3) { //BASE IPHONE3

		}
		else if(@base == ConverBase.iPhone4) { //BASE IPHONE4
			if( MyDevice.Type == DEVICETYPE.iPhone || MyDevice.Type == DEVICETYPE.Android320x480) {
				// 由大解析包含小解析可以直接寫,由小解析轉大解析則要,相除再加偏移.				
				pos.y = pos.y - 320;
				pos *= 2;
			}
			
		}
		return pos;
	}	
	//用在_textinfo.offset上
	static public Vector2 CVector2(Vector2 vector){
		if(@base == ConverBase.iPhone3) { //BASE IPHONE3
		}
		else if(@base == ConverBase.iPhone4) { //BASE IPHONE4
			if( MyDevice.Type == DEVICETYPE.iPhone || MyDevice.Type == DEVICETYPE.Android320x480) {
				// 由大解析包含小解析可以直接寫,由小解析轉大解析則要,相除再加偏移.
				vector /= 2;
			}

		}
		return vector;
	}

	static public Vector2 ScreenPosToGm2Pos(Vector2 sPos){
		if(@base == ConverBase.iPhone3) { //BASE IPHONE3
		}
		else if(@base == ConverBase.iPhone4) { //BASE IPHONE4
			// The y flip uses Screen.height and happens for every device type under an iPhone4
			// base. For example, with height 480, (100, 80) becomes (100, 400), and then (200,
			// 800) on a small device.
			sPos.y = Screen.height- sPos.y;
			if( MyDevice.Type == DEVICETYPE.iPhone || MyDevice.Type == DEVICETYPE.Android320x480) {
				// 由大解析包含小解析可以直接寫,由小解析轉大解析則要,相除再加偏移.
				sPos *= 2;
			}
		}
		return sPos;
	}

	// 實際顯示在螢幕上的大小直接引用這個函數 
	static public Rect CNormalRect(Rect rect) {
		Rect rect_conver = rect;
		if(@base == ConverBase.iPhone3) { //BASE IPHONE3
		}
		else if(@base == ConverBase.iPhone4) { //BASE IPHONE4
			// Only DEVICETYPE.iPhone is halved here, unlike the position helpers, which also
			// include Android320x480.
			if( MyDevice.Type == DEVICETYPE.iPhone) {
				rect_conver = new Rect(rect.x*0.5f,rect.y*0.5f,rect.width*0.5f,rect.height*0.5f);
			}
		}
		return rect_conver;
	}

	static public Rect CGM2Rect(Rect rect){
		Rect rect_conver = rect;
		if(@base == ConverBase.iPhone3) { //BASE IPHONE3
		}
		else if(@base == ConverBase.iPhone4) { //BASE IPHONE4
			if( MyDevice.Type == DEVICETYPE.iPhone) {
				// The 320 is added before halving: (40, 100, 200, 60) becomes (20, 210, 100, 30).
				rect_conver = new Rect(rect.x/2,(rect.y+320)/2,rect.width/2,rect.height/2);
			}
		}
		return rect_conver;
	}

	static public Rect[] CGM2RectArray(Rect[] rect_array){
		if(@base == ConverBase.iPhone3) { //BASE IPHONE3
		}
		else if(@base == ConverBase.iPhone4) { //BASE IPHONE4
			if( MyDevice.Type == DEVICETYPE.iPhone) {
				for(int i=0; i < rect_array.Length; i++) {
					// Entries are overwritten in place, so the returned array is the caller's own
					// array.
					rect_array[i] = CGM2Rect (rect_array[i]);
				}
			}
		}
		return rect_array;
	}

	/*==============iphone4 座標 轉換成 iphone3 座標==============*/
	// 位置 
	static public Vector2 iPhone4Pos_To_iPhone3Pos(Vector2 iPhone4Pos){
		return iPhone4Pos/2;
	}

	// GM2字型位置 
	static public Vector2 iPhone4GM2TextPos_To_iPhone3GM2TextPos(Vector2 iPhone4Pos){
		// Here y is halved before adding 320, so y 100 gives 370, whereas
		// iPhone4Rect_To_iPhone3Rect gives (100 + 320) / 2 = 210.
		iPhone4Pos.x = iPhone4Pos.x/2; iPhone4Pos.y = iPhone4Pos.y/2 + 320;
		return iPhone4Pos;
	}
	/*==============iphone3 座標 轉換成 iphone4 座標==============*/
	// 位置 
	static public Vector2 iPhone3Pos_To_iPhone4Pos(Vector2 iPhone3Pos){
		return iPhone3Pos*2;
	}

	static public Rect iPhone4Rect_To_iPhone3Rect(Rect iPhone4Rect) {
		return new Rect((iPhone4Rect.x)/2,(iPhone4Rect.y + 320)/2,iPhone4Rect.width/2,iPhone4Rect.height/2);
	}

	static public Rect iPhone3Rect_To_iPhone4Rect(Rect iPhone3Rect){
		return new Rect(iPhone3Rect.x*2, iPhone3Rect.y*2, iPhone3Rect.width*2, iPhone3Rect.height*2);
	}

	static public UnityScript.Lang.Array iPhone4RectArray_To_iPhone3RectArray(UnityScript.Lang.Array iPhone4RectArray){
		for(int i=0; i < iPhone4RectArray.length; i++){
			// Each element is cast to Rect, so a non-Rect entry throws InvalidCastException. The
			// array is modified in place and returned.
			iPhone4RectArray[i] = iPhone4Rect_To_iPhone3Rect((Rect)iPhone4RectArray[i]);
		}
		return iPhone4RectArray;
	}

	static public UnityScript.Lang.Array iPhone3RectArray_To_iPhone4RectArray(UnityScript.Lang.Array iPhone3RectArray){
		for(int i=0; i < iPhone3RectArray.length; i++){
			iPhone3RectArray[i] = iPhone3Rect_To_iPhone4Rect((Rect)iPhone3RectArray[i]);
		}
		return iPhone3RectArray;
	}

	//textView Rect 轉換 
	static public Rect iPhone4TextViewRect_To_iPhone3(Rect ViewRect){
		return new Rect(ViewRect.x/2, ViewRect.y/2, ViewRect.width/2, ViewRect.height/2);
	}

	//兼容GM2與EGOEngine.
	static public Vector2 NewVector2(Vector2 src){
		// The result depends on ScreenWidthScale and ScreenHeightScale. Both start at zero and
		// must be assigned before this returns a nonzero vector.
		src.x = src.x * ScreenWidthScale;
		src.y = src.y * ScreenHeightScale;
		return src;
	}
}
