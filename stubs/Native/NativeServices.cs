// Stand-in for the phone's native ad, analytics, achievement and store SDKs.
using System;
using System.Collections.Generic;

namespace Native
{
	/// <summary>
	/// Takes the game's requests by type name ("InAppConsumable", "Show_FullScreen_Ads", ...) and
	/// data, prints one line for each and keeps it in Requests. Purchases answer "false" (not paid)
	/// unless PurchasesPaid is set, then "true"; "ApplicationQuit" quits through Application.Quit;
	/// every other request has no answer (null).
	/// </summary>
	public static class NativeServices
	{
		/// <summary>
		/// Set only by tests: purchases answer paid.
		/// </summary>
		public static bool PurchasesPaid;

		/// <summary>
		/// Every request so far, as printed.
		/// </summary>
		public static List<string> Requests = new List<string>();

		public static string Request(string type, string data)
		{
			string line = "native: " + type;
			if(!string.IsNullOrEmpty(data))
			{
				line += " " + data;
			}
			string answer = null;
			if(type == "InAppConsumable" || type == "InAppNonConsumable")
			{
				answer = PurchasesPaid ? "true" : "false";
				line += " -> " + answer;
			}
			Requests.Add(line);
			Console.WriteLine(line);

			if(type == "ApplicationQuit")
			{
				UnityEngine.Application.Quit();
			}
			return answer;
		}
	}
}
