/*
 * Models one annular section in a list read from the top down. Each section's top is the bottom of
 * the one before it, and the first section takes its top from the owner, or 0. Length, volume and
 * ECD come from these depths and the two diameters. Hydraulic inputs come from the HCData and
 * PLData children. Pressure losses add up down the list order, both in GetECD and in the
 * cumulative-loss interface.
 */
namespace DataModel
{
	using System;
	using Kernel.Data;
	using CalcLibrary.Hydraulic;
	
	[Kernel.RealisationOf("AnnularSection")]
	public class AnnularSection : DMObject, ICumulativePressureLoss
	{
		public AnnularSection(DMObjectList aList) : base(aList) { }

		/// <summary>
		/// Example: if the section before ends at 500, this one starts at 500.
		/// </summary>
		public object GetTop()
		{
			if (this == List.First)
				return Owner is IAnnularSectionOwner ? (Owner as IAnnularSectionOwner).TopOfFirstSection : (object)0d;
			else
				return (List[Index - 1] as AnnularSection).sBottom;
		}
		
		public object GetLength()
		{
			return sBottom - sTop;
		}
		
		/// <summary>
		/// Diameters are divided by 1000 before the cylinder calls. An open-hole section under an
		/// owner adds the washout percentage of the full-hole cylinder, so a washout of 10 adds 10%
		/// of that volume.
		/// </summary>
		public object GetVolume()
		{
			double volume = CalcLibrary.Volume.Cilinder(sODm / 1000d, sIDm / 1000, sLength);
			if (HoleType == (byte)AS_HoleType.OpenHole && Owner is IAnnularSectionOwner)
				volume += CalcLibrary.Volume.Cilinder(sODm / 1000d, sLength) * (Owner as IAnnularSectionOwner).OpenHoleWashout / 100d;
			return volume;
		}
		
		/// <summary>
		/// Adds the friction loss of this section and of every section above it to the effective
		/// mud weight, converted at the TVD of the bottom when the owner is deviated. A section above
		/// without PLData adds no loss.
		/// </summary>
		public object GetECD()
		{
			if (HCData != null && PLData != null)
			{
				if (HCData.sEffMudWeight == null)
					return null;
				double tvd =sBottom;
				if (Owner is IDeviated)
					tvd = (Owner as IDeviated).GetTVD(tvd);
				double ecd = HCData.sEffMudWeight.Value;
				double pressLoss = 0;
				// The loop depends on list order: losses add from the first section down to and
				// including this one.
				foreach (AnnularSection sec in List)
				{
					pressLoss += sec.PLData == null ? 0 : sec.PLData.sPressureLoss ?? 0;
					if (sec == this)
						break;
				}
			    ecd += CalcLibrary.Hydraulic.Calculator.PressureToDensity(pressLoss * 1000, tvd);
			    return ecd;
			}
			return null;
		}
		
		public double sODm { get { return GetDouble("ODm", true).Value; }
			set { SetValue("ODm", value, true); } }
		
		public double sIDm { get { return GetDouble("IDm", true).Value; }
			set { SetValue("IDm", value, true); } }
		
		public double sBottom { get { return GetDouble("Bottom", true).Value; }
			set { SetValue("Bottom", value, true); } }
		
		public double sTop { get { return GetDouble("Top", true).Value; } }
		public double sLength { get { return GetDouble("Length", true).Value; } }
		public double sVolume { get { return GetDouble("Volume", true).Value; } }
		public double? sECD { get { return GetDouble("ECD", true); } }
		
		public byte HoleType { get { return GetByte("HoleType", true).Value; }
							   set { SetValue("HoleType", value); } }
		
		public string Name { get { return GetAsString("Name"); }
							 set { SetValue("Name", value); } }

		public HCData HCData
		{
			get { return Childs("AS_HCData").First as HCData; }
		}

	    public PLData PLData
		{
			get { return Childs("AS_PLData").First as PLData; }
		}

		/// <summary>
		/// Starts from the recipient's own loss, then adds the losses of sections listed before the
		/// one holding that PLData. Example: 2 and 3 above plus its own 4 give 9. A null loss makes
		/// the nullable sum null, and a recipient not in the list collects every other section's
		/// loss.
		/// </summary>
		double? ICumulativePressureLoss.GetValue(PLData aRecipient)
		{
			double? res = aRecipient.sPressureLoss;

			foreach (AnnularSection sec in List)
			{
				if (sec.PLData == aRecipient)
					break;
				if (sec.PLData != null)
					res += sec.PLData.sPressureLoss;
			}
			return res;
		}
	}
}
