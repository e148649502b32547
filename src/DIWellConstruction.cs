/*
 * Builds the well construction geometry up to a given design interval, in one of three DIWCType
 * modes. The constructor records the data manager and its current LastModification and checks the
 * interval's links. It then adds the rig's first section and every interval listed before this
 * one, and in the Final modes it also adds the interval itself. Detail and lithology lists come
 * from the parent interval, chosen by mode. A failure while building is stored in BuildException
 * instead of propagating.
 */
using System;
using CalcLibrary.WellSurvey;
using Kernel;
using Kernel.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Kernel.Description;

namespace DataModel
{
	public class DIWellConstruction : BaseDesignWC
	{
		DIWCType WCType;
		DesignInterval ParentDI;

		public override DMObjectList GetWCDetails()
		{
			if (WCType == DIWCType.Initial)
				return ParentDI.InitialWCDetails;
			else if (WCType == DIWCType.Final)
				return ParentDI.FinalWCDetails;
			else
				return ParentDI.FinalWithCasingWCDetails;
		}

		public override string GetConstructionName()
		{
			return ParentDI.ToString();
		}

		public override DMObjectList GetLithStratItems()
		{
			if (WCType == DIWCType.Initial)
				return ParentDI.InitialWCLithStratItems;
			else if (WCType == DIWCType.Final)
				return ParentDI.FinalWCLithStratItems;
			else
				return ParentDI.FinalWithCasingWCLithStratItems;
		}

		public DIWellConstruction(DesignInterval DesignInterval, DIWCType wcType)
		{
			try
			{
				WCType = wcType;
				ParentDI = DesignInterval;
				ParentDWS = ParentDI.WellSection;

				DM = DesignInterval.List.DataManager;
				DMLastModification = DM.LastModification;
				ObjectRSNotSpecifiedException.Check(DesignInterval, "DesignInterval_DesignWellSection");
				// Hole size is only checked when the interval itself will be added, which is the
				// case in both Final modes.
				if (WCType != DIWCType.Initial)
				{
					ObjectRSNotSpecifiedException.Check(DesignInterval, "DesignInterval_HoleSize");
					DesignInterval.CheckRSBusinesRulles("DesignInterval_HoleSize", true);
				}

				AddRigFirstSection(ParentDI.WellDraft.DWD.Rig);

				// Index 0 adds no earlier intervals, and Index 3 adds list items 0 to 2.
				for (int i = 0; i <= DesignInterval.Index - 1; i++)
				{
					AddDesignInterval(DesignInterval.List[i] as DesignInterval, true);
				}
				if (WCType == DIWCType.Final || WCType == DIWCType.FinalWithCasing)
				{
					// Final passes false as the second argument and FinalWithCasing passes true,
					// the same value used for every earlier interval.
					AddDesignInterval(DesignInterval, WCType == DIWCType.FinalWithCasing);
				}
			}
			catch (Exception ex)
			{
				BuildException = new ObjectValueCustomException(DesignInterval, "",
					string.Format("Unable to build the well geometry.\n{0}", ex.Message), ex);
			}
		}
	}
}
