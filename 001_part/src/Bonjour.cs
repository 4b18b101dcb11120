using UnityEngine;
using System.Runtime.InteropServices;
public class Bonjour
{
	[DllImport("__Internal")]
	static private extern void _SaveScreenShots(byte[] byteArrPtr, int len); 
	public Bonjour() { }
	
	public static void SaveScreenShots(byte[] array,int len) {
		#if UNITY_IOS&&!UNITY_EDITOR
			if (Application.platform != RuntimePlatform.OSXEditor)
			{
				_SaveScreenShots(array,len);
			}
		#endif
	}	
}
