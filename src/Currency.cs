/*
 * Represents a currency with a name and an abbreviation, and provides static helpers that find the
 * currency that applies to any data object. That currency comes from the nearest object in the
 * Owner chain that implements ICurrencySource. GetCaption and the two-argument
 * GetRelatedCurrencyAbr use the same three-way domain check. Cost attributes get the plain
 * abbreviation, while cost-per-depth and cost-per-volume attributes get the measurement-unit
 * abbreviation with the currency substituted in.
 */
using System;
using Kernel;
using Kernel.Description;
using Kernel.Data;

namespace DataModel
{
	[RealisationOf("Currency")]
	public class Currency : DMObject
	{
		public string Name
		{
			get { return GetAsString("Name"); }
			set { SetValue("Name", value); }
		}

		public string Abbreviation
		{
			get { return GetAsString("Abbreviation"); }
			set { SetValue("Abbreviation", value); }
		}

		public static new DMObjectList Objects(DataManager dm)
		{
			return dm.GetObjects(@"DM_Currencies");
		}

		public static Currency GetRelatedCurrency(DMObject aObject)
		{
			DMObject lObj = aObject;

			// The object itself is checked first and then each owner in turn, so the closest
			// currency source wins. If the chain ends without one, the result is null.
			while (lObj != null)
			{
				if (lObj is ICurrencySource)
				{
					return (lObj as ICurrencySource).Currency;
				}

				lObj = lObj.Owner;
			}

			return null;
		}

		public static string GetRelatedCurrencyAbr(DMObject aObject)
		{
			Currency lCurr = GetRelatedCurrency(aObject);

			if (lCurr == null)
			{
				// Returns the "???" marker when no currency source is found.
				return "???";
			}
			else
			{
				return lCurr.Abbreviation;
			}
		}

		public static String GetCaption(DMObject aObject, Kernel.Description.Attribute aAttribute)
		{
			// Uses the attribute's domain ID and name to build the caption.
			return GetCaption(aObject, aAttribute.Domain.ID, aAttribute.Name);
		}

		public static string GetCaption(DMObject aObject, Int64 aDomain, String aCaption)
		{
			if (aDomain == DataModel.DMConstants.domain_Cost)
			{
				return string.Format("{0} ({1})", aCaption, GetRelatedCurrencyAbr(aObject));
			}
			else if ((aDomain == DataModel.DMConstants.domain_CostPerDepth) || (aDomain == DataModel.DMConstants.domain_CostPerVolume))
			{
				String lMu = aObject.DataManager.GetMUAbreviation(aDomain);

				// Each "1" character in the unit abbreviation is replaced. For example, a unit
				// "1/m" with currency "USD" produces the caption "Name (USD/m)".
				lMu = lMu.Replace("1", Currency.GetRelatedCurrencyAbr(aObject));

				return string.Format("{0} ({1})", aCaption, lMu);
			}
			else
			{
				return aCaption;
			}
		}

		public static string GetRelatedCurrencyAbr(DMObject aObject, Int64 aDomain)
		{
			if (aDomain == DataModel.DMConstants.domain_Cost)
			{
				return GetRelatedCurrencyAbr(aObject);
			}
			else if ((aDomain == DataModel.DMConstants.domain_CostPerDepth) || (aDomain == DataModel.DMConstants.domain_CostPerVolume))
			{
				String lMu = aObject.DataManager.GetMUAbreviation(aDomain);

				return lMu.Replace("1", Currency.GetRelatedCurrencyAbr(aObject));
			}
			else
			{
				// Other domains give an empty string, whereas GetCaption returns the caption
				// unchanged for them.
				return string.Empty;
			}
		}

		public Currency(DMObjectList aList)
			: base(aList) { }
	}
}
