/*
 * Decides when the app may ask the player to rate it and handles the player's answer. The static
 * fields hold the rating state that other code loads and saves through GameSaveLoad. CanRate reads
 * that state, and onRate records the choice, opens a store page and grants gold.
 */
using UnityEngine;

[System.Serializable]
public class ManagerRate : MonoBehaviour
{
	[System.NonSerialized] public static int rate_count ;
	[System.NonSerialized] public static int rate ;
	[System.NonSerialized] public static System.DateTime RateUnLockDay ;

	public static bool CanRate( )
	{
		// rate == 1 means the player has already answered. The prompt also needs rate_count above
		// 7 and a non-Lite build.
		if( rate == 1 ) return false ;
		
		if( rate_count <= 7 ) return false ;
		
		if( Global.bLite ) return false ;
		
		return true ;
	}

	public static void Rate( )
	{
	}

	public static void onRate( int index )
	{
		// Index 0 opens the device's store review page and grants 1000 gold on the listed devices.
		// Index 2 only marks the prompt as answered. Any other index changes nothing, so the
		// prompt can appear again.
		if( index == 0 )
		{
			string url = null ;
			
			switch( MyDevice.Type )
			{
			case DEVICETYPE.iPhone :
			case DEVICETYPE.iPhone4:
			case DEVICETYPE.iPhone5:
				url = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=IPHONE_APP_ID";
				SAVEDATA.data.Show_me_gold( 1000 ) ;
				GameSaveLoad.SaveGold( ) ;
				break ;
			case DEVICETYPE.iPad :
				url = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=IPAD_APP_ID";
				SAVEDATA.data.Show_me_gold( 1000 ) ;
				GameSaveLoad.SaveGold( ) ;
				break ;
			case DEVICETYPE.Android480x800 :
				url = "market://details?id=com.belvotro.fantashooting";
				SAVEDATA.data.Show_me_gold( 1000 ) ;
				GameSaveLoad.SaveGold( ) ;
				break ;
			}
			
			rate = 1 ;
			GameSaveLoad.SaveRate( ) ;
			
			Application.OpenURL( url ) ;
		}
		
		if( index == 2 )
		{
			rate = 1 ;
			GameSaveLoad.SaveRate( ) ;
		}
	}

	public virtual void Main(){}
}
