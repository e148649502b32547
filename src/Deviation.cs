/*
 * Represents one survey station with MD, Angle and Azimuth values, exposed to survey calculations
 * through ISurvey and IDepthPoint using the s-prefixed values. TVD is delegated to the owner when
 * it implements IDeviated; otherwise MD is used as TVD. New stations are pre-filled from the
 * owner's top or from the previous station.
 */
using System;
using System.Collections.Generic;
using CalcLibrary.WellSurvey;
using Kernel;
using Kernel.Data;
using Kernel.Description;

namespace DataModel
{
	[RealisationOf("Deviation")]
	public class Deviation : DMObject, ISurvey, IDepthPoint
	{
		#region GetValue

		public object GetTVD()
		{
			return IDeviatedOwner != null ? IDeviatedOwner.GetTVD(sMD) : sMD;
		}

		#endregion

		#region Helpers

		public IDeviated IDeviatedOwner
		{
			get { return Owner as IDeviated; }
		}

		public IDepthInterval IDepthIntervalOwner
		{
			get { return Owner as IDepthInterval; }
		}

		#endregion

		#region Props 

		public double sMD
		{
			get { return GetDouble("MD", true).Value; }
			set { SetValue("MD", value, true); }
		}

		public double sAngle
		{
			get { return GetDouble("Angle", true).Value; }
			set { SetValue("Angle", value, true); }
		}

		public double sAzimuth
		{
			get { return GetDouble("Azimuth", true).Value; }
			set { SetValue("Azimuth", value, true); }
		}

		public double MD
		{
			get { return GetDouble("MD", false).Value; }
			set { SetValue("MD", value, false); }
		}

		public double Angle
		{
			get { return GetDouble("Angle", false).Value; }
			set { SetValue("Angle", value, false); }
		}

		public double Azimuth
		{
			get { return GetDouble("Azimuth", false).Value; }
			set { SetValue("Azimuth", value, false); }
		}

		#endregion

		#region ISurvey Members

		/// <summary>
		/// Both IDepthPoint.Depth and ISurvey.Depth report sMD.
		/// </summary>
		double IDepthPoint.Depth
		{
			get { return sMD; }
		}

		public IDepthInterval ParentDepthInterval
		{
			get { return IDepthIntervalOwner; }
		}

		double ISurvey.Depth
		{
			get { return sMD; }
		}

		double ISurvey.Angle
		{
			get
			{
				return sAngle;
			}
			set
			{
				sAngle = value;
			}
		}

		double ISurvey.Azimuth
		{
			get
			{
				return sAzimuth;
			}
			set
			{
				sAzimuth = value;
			}
		}

		#endregion

		/// <summary>
		/// The first station starts at the owner's Top when the owner is an IDepthInterval; later
		/// stations copy the previous station, passing false to CopyTo.
		/// </summary>
		protected override void InternalFillNew()
		{
			if (Index == 0)
			{
				if (IDepthIntervalOwner != null)
					sMD = IDepthIntervalOwner.Top;
			}
			else
			{
				List[Index - 1].CopyTo(this, false);
			}
		}

		/// <summary>
		/// Ignores aSource and replaces MD with the value Kernel.Calculator.GetNextGridValue
		/// returns for MD and a step of 50.
		/// </summary>
		protected override void CopyComplite(DMObject aSource)
		{
			double grid = 50;
			MD = Kernel.Calculator.GetNextGridValue(MD, grid);
		}

		public Deviation(DMObjectList aList) : base(aList) { }
	}
}
