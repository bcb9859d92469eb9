// Stand-in for the address-verification DLL's .NET wrapper and the national address database
// behind it, which can't be had here. It standardizes the typed lines and looks them up in its
// own small address list, addresses.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace PerfectAddressDLLWrapper
{
	public enum ECheckAddressReturnValues
	{
		Address_Verified = 0,
		Address_Standardized = 1,
		WARNING_Multiple_Possible_Matches = 2,
		ERROR_Address_Not_Found = 3
	}

	public class PerfectAddressDLL
	{
		// Error() code when the address list can't be read.
		private const int ERROR_ADDRESS_LIST_UNREADABLE = 1;

		private static readonly Dictionary<string, string> s_mapAbbreviations = new Dictionary<string, string>
		{
			{ "NORTH", "N" }, { "SOUTH", "S" }, { "EAST", "E" }, { "WEST", "W" },
			{ "STREET", "ST" }, { "AVENUE", "AVE" }, { "ROAD", "RD" }, { "DRIVE", "DR" },
			{ "LANE", "LN" }, { "BOULEVARD", "BLVD" }
		};

		private static int s_nError;

		// Each entry is { street line, last line }.
		private List<string[]> m_lstAddresses;
		private List<string[]> m_lstMatches = new List<string[]>();
		private string m_strStdFirmName = "";
		private string m_strStdUrbanization = "";
		private string m_strStdLine1 = "";
		private string m_strStdLine2 = "";
		private string m_strErrorText = "";
		private string m_strFlags = "";

		public bool Initialized
		{
			get { return m_lstAddresses != null; }
		}

		public static int Error()
		{
			return s_nError;
		}

		public bool Initialize()
		{
			try
			{
				List<string[]> lstAddresses = new List<string[]>();
				foreach (string strEntry in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "addresses.txt")))
				{
					if (strEntry.Trim().Length > 0)
					{
						lstAddresses.Add(strEntry.Split('|'));
					}
				}
				m_lstAddresses = lstAddresses;
				s_nError = 0;
				return true;
			}
			catch (IOException)
			{
				s_nError = ERROR_ADDRESS_LIST_UNREADABLE;
				return false;
			}
		}

		public bool Terminate()
		{
			bool bWasInitialized = Initialized;
			m_lstAddresses = null;
			return bWasInitialized;
		}

		public int CheckAddress(string strFirmName, string strUrbanization, string strLine1, string strLine2)
		{
			m_strStdFirmName = Standardize(strFirmName);
			m_strStdUrbanization = Standardize(strUrbanization);
			m_strStdLine1 = Standardize(strLine1);
			m_strStdLine2 = Standardize(strLine2);
			m_strErrorText = "";

			// The ZIP is the last word of the last line.
			string strZip = m_strStdLine2.Substring(m_strStdLine2.LastIndexOf(' ') + 1);
			m_lstMatches.Clear();
			foreach (string[] astrEntry in m_lstAddresses)
			{
				// A street typed without its suffix matches every suffix listed for it.
				bool bStreet = astrEntry[0] == m_strStdLine1 || astrEntry[0].StartsWith(m_strStdLine1 + " ");
				if (bStreet && astrEntry[1].EndsWith(" " + strZip))
				{
					m_lstMatches.Add(astrEntry);
				}
			}

			ECheckAddressReturnValues eRet;
			if (m_lstMatches.Count == 1)
			{
				m_strStdLine1 = m_lstMatches[0][0];
				m_strStdLine2 = m_lstMatches[0][1];
				bool bUnchanged = strLine1 == m_strStdLine1 && strLine2 == m_strStdLine2;
				eRet = bUnchanged ? ECheckAddressReturnValues.Address_Verified : ECheckAddressReturnValues.Address_Standardized;
			}
			else if (m_lstMatches.Count > 1)
			{
				eRet = ECheckAddressReturnValues.WARNING_Multiple_Possible_Matches;
			}
			else
			{
				m_strErrorText = "Address not found";
				eRet = ECheckAddressReturnValues.ERROR_Address_Not_Found;
			}

			// The flags name the typed lines that the check changed.
			m_strFlags = ((strLine1 != m_strStdLine1 ? "LINE1 " : "") + (strLine2 != m_strStdLine2 ? "LINE2" : "")).Trim();
			return (int) eRet;
		}

		public void GetErrorText(ref string strError)
		{
			strError = m_strErrorText;
		}

		public void GetAddressFlags(ref string strFlags)
		{
			strFlags = m_strFlags;
		}

		public int GetMatchCount()
		{
			return m_lstMatches.Count;
		}

		// Match indexes run from 1 to GetMatchCount().
		public void GetMatchAddr(int nIndex, ref string strFirmName, ref string strUrbanization, ref string strLine1, ref string strLine2)
		{
			strFirmName = "";
			strUrbanization = "";
			strLine1 = m_lstMatches[nIndex - 1][0];
			strLine2 = m_lstMatches[nIndex - 1][1];
		}

		public void GetStdAddress(ref string strFirmName, ref string strUrbanization, ref string strLine1, ref string strLine2)
		{
			strFirmName = m_strStdFirmName;
			strUrbanization = m_strStdUrbanization;
			strLine1 = m_strStdLine1;
			strLine2 = m_strStdLine2;
		}

		// Upper case, '.' and ',' dropped, white space folded to one space, and the listed words
		// abbreviated.
		private static string Standardize(string str)
		{
			string[] astrWords = str.ToUpperInvariant().Replace(".", "").Replace(",", "").Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < astrWords.Length; i++)
			{
				string strShort;
				if (s_mapAbbreviations.TryGetValue(astrWords[i], out strShort))
				{
					astrWords[i] = strShort;
				}
			}
			return String.Join(" ", astrWords);
		}
	}
}
