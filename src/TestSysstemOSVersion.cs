/*
 * Prints the integer formed by joining the last two tokens of SystemInfo.operatingSystem split on
 * dots and spaces; e.g. a string ending in "7.1" gives 71.
 */
using UnityEngine;
using System;

public class TestSysstemOSVersion : MonoBehaviour {

	public UILabel TEST_TEXT;

	private char[] pattern;
	private int systemNumInt;
	private string[] systemNumBlocks;
	private string systemNumString = "IOS 7.1";


	
	void Start () {
		
		//get systemOsVersion
		pattern = new char[2];
		pattern[0] = '.';
		pattern[1] = ' ';
		
		systemNumString = SystemInfo.operatingSystem;
		systemNumBlocks = systemNumString.Split(pattern);

		int.TryParse(systemNumBlocks[systemNumBlocks.Length - 2] + systemNumBlocks[systemNumBlocks.Length - 1], out systemNumInt);

		print (systemNumInt);

	}
}
