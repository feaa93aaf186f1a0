// Stand-in for the Adjust analytics SDK's settings asset (Resources/Adjust/AdjustSettings): the events
// registered with Adjust, each with its name, event token and whether it is a purchase.
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
	public class AdjustSettings : Object
	{
		public List<AdjustEventSetting> adjustEvents = new List<AdjustEventSetting>();

		public class AdjustEventSetting
		{
			public string name;
			public AdjustData adjustData;
		}

		public class AdjustData
		{
			public string token;
			public bool isWallet;
		}
	}
}
