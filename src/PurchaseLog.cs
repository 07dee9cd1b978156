/*
 * Appends text to purchaselog.txt in the app's persistent data folder; each call opens the file in
 * append mode and closes it before returning.
 */
using System.IO;
using System;
using UnityEngine;

public static class PurchaseLog {
	public static void FileCreat(){
		using(StreamWriter outFile = new StreamWriter((Application.persistentDataPath) + @"/purchaselog.txt", true)){
			outFile.WriteLine("\r\n");
		}
	}
	
	public static void LogOn(string _log){
		using(StreamWriter outFile = new StreamWriter((Application.persistentDataPath) + @"/purchaselog.txt", true)){
			outFile.WriteLine(DateTime.Now.ToString() + "\r\n\t\t" + _log + "\r\n");
		}
	}
	
}
