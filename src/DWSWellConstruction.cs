/*
 * Builds the well construction geometry of a whole design well section: the rig's first section,
 * then every design interval of the well draft, each added with true. The LastModification
 * snapshot lets DesignWellSection.GetWC detect a stale build. Build errors are stored in
 * BuildException rather than thrown.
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
	public class DWSWellConstruction : BaseDesignWC
	{
		public override DMObjectList GetWCDetails()
		{
			return ParentDWS.WCDetails;
		}

		public override string GetConstructionName()
		{
			return string.Format("{0} '{1}'", ParentDWS.Descriptor.Name, ParentDWS.Name);
		}

		public override DMObjectList GetLithStratItems()
		{
			return ParentDWS.WCLithStratItems;
		}

		public DWSWellConstruction(DesignWellSection DWS)
		{
			try
			{
				ParentDWS = DWS;

				DM = DWS.List.DataManager;
				DMLastModification = DM.LastModification;

				AddRigFirstSection(DWS.WellDraft.DWD.Rig);

				foreach (DesignInterval DesignInterval in ParentDWS.WellDraft.DesignIntervals)
				{
					AddDesignInterval(DesignInterval, true);
				}
			}
			catch (Exception ex)
			{
				BuildException = new ObjectValueCustomException(DWS, "",
					string.Format("Unable to build the well geometry.\n{0}", ex.Message), ex);
			}
		}
	}
}
