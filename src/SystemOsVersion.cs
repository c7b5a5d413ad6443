/*
 * In Awake, reads the OS version from SystemInfo.operatingSystem into a static integer by joining
 * the two tokens that follow an OS word.
 */
using UnityEngine;
using System;

public class SystemOsVersion : MonoBehaviour {

	/// <summary>
	/// Stays 0 when the string has no OS token; 0 when no number follows it.
	/// </summary>
	public static int systemOsVersion;

	public string systemOsVersion_String;

	private char[] pattern;
	private string[] systemNumBlocks;
	private string systemNumString = String.Empty;


	void Awake () {

		pattern = new char[2];
		pattern[0] = '.';
		pattern[1] = ' ';
		
		systemOsVersion_String = SystemInfo.operatingSystem;
		systemNumBlocks = systemOsVersion_String.Split(pattern);

		// E.g. "iPhone OS 8.1" splits into iPhone, OS, 8, 1 and gives 81; "OS 9" is padded to 90;
		// "iOS 8.1" has no matching token.
		foreach(string item in systemNumBlocks){
			if(item == "OS" || item == "os" || item == "Os"){
				int osIndex = Array.IndexOf(systemNumBlocks, item);
				int tokensAfterOs = systemNumBlocks.Length - 1 - osIndex;
				if(tokensAfterOs < 2){
					systemNumString = systemNumBlocks[osIndex+1] + "0";
				}else{
			
					for(int i = 0; i < 2; i++){
						systemNumString += systemNumBlocks[osIndex+1 + i];
					}
				}
				int.TryParse(systemNumString, out systemOsVersion);
			}
		}
	}


}
