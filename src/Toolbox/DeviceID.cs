using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

namespace Toolbox
{
	public static class DeviceID
	{
		private static string _id;
		/// <summary>
		/// Each entry holds the SHA1 hex string of one adapter's MAC address, not the raw address.
		/// </summary>
		public static List<object> MacAddresses;
		public static int m_currentMacAddress;
		
		static DeviceID()
		{
			_id = null;
			MacAddresses = new List<object>();
			
			// The Android JNI lookup runs on first use of the class, and only in an Android player;
			// elsewhere the ID stays null.
			#if UNITY_ANDROID && !UNITY_EDITOR
			FindID ();
			#endif
		}
		
		public static string GetID()
		{
			return _id;
		}
		
		private static void FindID()
		{
			// Get Activity Object
			AndroidJavaClass actLocal = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject objActivity = actLocal.GetStatic<AndroidJavaObject>("currentActivity");
			
			// Get Content Resolver
			AndroidJavaObject objResolver = objActivity.Call<AndroidJavaObject>("getContentResolver");
			
			// Get secure system interface
			AndroidJavaClass clsSecure = new AndroidJavaClass("android.provider.Settings$Secure");
			
			// Call static method on secure system interface with resolver
			_id = clsSecure.CallStatic<string>("getString", objResolver, "android_id");
		}
		
		public static string GetActiveMACAddresses()
		{
			MacAddresses.Clear ();   
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
           
            foreach (NetworkInterface adapter in nics)
            {
                PhysicalAddress  address = adapter.GetPhysicalAddress();
                byte[] bytes = address.GetAddressBytes();
                string mac = null;
                for (int i = 0; i < bytes.Length; i++)
                { 
                    // Each byte becomes two uppercase hex digits joined by colons. For example,
                    // bytes 0A and 1B give "0A:1B".
                    mac = mac + bytes[i].ToString("X2");
                    if (i != bytes.Length - 1)
                    {
                        mac = mac + ":";
                    }
                }       
                // Adapters with no hardware address, such as loopback, are skipped, which also
                // keeps mac from being null when it is hashed.
                if (bytes.Length > 0)
                {
                   SHA1 sha = new SHA1CryptoServiceProvider();
                   byte[] hashBytes = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(mac.ToUpper()));
                   sha.Dispose();
                   string hashString = string.Empty;
                   for (int j = 0; j < hashBytes.Length; j++)
                   {
                        hashString += hashBytes[j].ToString("X2");
                   }
                   MacAddresses.Add(hashString);
                }
            }
            // The cursor is reset so that GetNextMacAddress starts from the second entry.
            m_currentMacAddress = 0;
            if (MacAddresses.Count == 0)
            {
                return "";
            }
            return MacAddresses[0].ToString();
		}
		
		public static string GetNextMacAddress()
		{
			// Entries are returned in order, and "" is returned once the list is used up or before
			// GetActiveMACAddresses has run.
			m_currentMacAddress++;
			
			
			if( m_currentMacAddress < MacAddresses.Count )
			{
				return MacAddresses[m_currentMacAddress].ToString();
			}
			else
			{
				return "";
			}
		}
	}
}
