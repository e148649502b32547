using System;
using System.Linq;
using Kernel.Data;
using Xunit;

namespace DataModel.Tests
{
	/// <summary>
	/// J25: the daily mud reports of J23_well.xml, ending 01-01 23:59:59 (700 m), 01-02 12:00 (1000 m),
	/// 01-02 23:59:59 (1200 m), 01-03 23:59:59 (1200 m, 12 1/4" interval), 01-05 23:59:59 (1700 m,
	/// 8 1/2") and 01-08 23:59:59 (1800 m, sidetrack from 1500 m); a conductor of 50 m.
	/// </summary>
	public class J25_MudReports
	{
		static AWD OpenAWD(out DataManager aDM)
		{
			aDM = TestData.Open("J23_well.xml");
			return (aDM.GetObjects("DM_Wells")[0] as Well).AWD;
		}

		static MudReport MR(AWD aAWD, int aIndex) { return aAWD.MudReports[aIndex] as MudReport; }

		static string Failing(DMObject aObject) { return string.Join("\n", BusinessRuleChecker.GetFailing(aObject)); }

		[Fact]
		public void ReportsAreNumberedPerDayAndStartWhereThePreviousEnded()
		{
			DataManager dm;
			AWD awd = OpenAWD(out dm);
			var reports = awd.MudReportsAsList;

			Assert.Equal(new[] { "1", "2", "2a", "3", "4", "5" }, reports.Select(r => r.Number));
			Assert.Equal(new[] { new DateTime(2024, 1, 1), new DateTime(2024, 1, 2), new DateTime(2024, 1, 2, 12, 0, 1),
				new DateTime(2024, 1, 3), new DateTime(2024, 1, 5), new DateTime(2024, 1, 8) }, reports.Select(r => r.StartDate));
			// Start depth: the conductor shoe, then the previous report of the section with a hole
			// no smaller, the sidetrack's top for its first report.
			Assert.Equal(new double?[] { 50, 700, 1000, 1200, 1200, 1500 }, reports.Select(r => r.sStartMD));
			Assert.Equal(new double?[] { 650, 300, 200, 0, 500, 300 }, reports.Select(r => r.sProgress));
			Assert.Equal(new[] { 1, 2, 2, 3, 4, 5 }, reports.Select(r => r.DaysOfWork));
		}

		[Fact]
		public void NewReportAndCheckpointTakeOverFromTheDayBefore()
		{
			DataManager dm;
			AWD awd = OpenAWD(out dm);
			MudReport last = MR(awd, 5);
			DMObjectList staff = dm.GetObjects("DM_Organizations")[0].Childs("Organization_Employees");
			last.MudEngineer = staff[0] as Employee;
			last.SndMudEngineer = staff[1] as Employee;
			// clearing the first engineer, or choosing one again, keeps a valid second one
			last.MudEngineer = null;
			last.MudEngineer = staff[0] as Employee;
			Assert.Same(staff[1], last.SndMudEngineer);
			// the engineers of an interval: report 3 names none
			Assert.Equal("A. Mudman", MR(awd, 0).DrillingInterval.MudEngineers);
			last.TechnicalRepresentative = staff[2] as Employee;
			Assert.Throws<ObjectCustomException>(() => last.TechnicalRepresentative = staff[0] as Employee);
			Assert.Equal(2, last.MudEngineerLink.GetVariants().Count);
			Assert.Same(staff[1], Assert.Single(last.SndMudEngineerLink.GetVariants()));
			last.DataAtReportTime.AddKillsheet();

			MudReport report = awd.MudReports.New() as MudReport;
			Assert.Equal(new DateTime(2024, 1, 9, 23, 59, 59), report.EndDate);
			Assert.Same(last.DrillingInterval, report.DrillingInterval);
			// Only an interval with section, hole size, fluid base and type can be chosen.
			Assert.False(report.DrillingIntervalLink.CanBeUsed(awd.Intervals.New()));
			Assert.True(report.DrillingIntervalLink.CanBeUsed(awd.Intervals[0]));
			Assert.Same(staff[0], report.MudEngineer);
			Assert.Same(staff[1], report.SndMudEngineer);
			Assert.Same(staff[2], report.TechnicalRepresentative);
			Assert.Equal(1800, report.DataAtReportTime.sHoleDepth);
			Assert.Null(report.DataAtReportTime.Killsheet);
			Assert.Equal("6", report.Number);
			Assert.Equal(1800, report.sStartMD);

			// The first checkpoint takes the report-time data and the time of the day before's first
			// checkpoint; the next one copies it, one second later; both get water-base mud properties.
			Checkpoint first = report.Checkpoints.New() as Checkpoint;
			Assert.Equal(1800, first.sHoleDepth);
			Assert.Equal(new TimeSpan(6, 0, 0), first.Time);
			Checkpoint second = report.Checkpoints.New() as Checkpoint;
			Assert.Equal(new TimeSpan(6, 0, 1), second.Time);
			Assert.NotNull(second.MudProperties.Childs("MudProperties_WBDetail").First);
			Assert.Equal(new DateTime(2024, 1, 9, 6, 0, 1), second.FullTime);

			// A copied report whose end date clashes is moved a day on.
			MudReport copy = awd.MudReports.New() as MudReport;
			report.CopyTo(copy, false);
			Assert.Equal(new DateTime(2024, 1, 10, 23, 59, 59), copy.EndDate);

			// Without an interval the fluid base is unknown: the mud properties are kept, a new
			// checkpoint is made all the same, and a DSSG has no record to be kept in.
			report.DrillingIntervalLink.Object = null;
			Assert.NotNull(second.MudProperties.Childs("MudProperties_WBDetail").First);
			Checkpoint third = report.Checkpoints.New() as Checkpoint;
			Assert.Throws<ObjectValueCustomException>(() => third.MudProperties.DSSG = 2.6);
		}

		[Fact]
		public void RulesKeepReportsCheckpointsAndDurationsInOrder()
		{
			DataManager dm;
			AWD awd = OpenAWD(out dm);
			MudReport r2 = MR(awd, 1), r4 = MR(awd, 4);

			var e = Assert.Throws<ObjectValueCustomException>(() => r2.EndDate = new DateTime(2024, 1, 1, 20, 0, 0));
			Assert.Contains("between the end dates of the neighbouring reports", e.Message);
			// Report 4 has a checkpoint at 10:00.
			e = Assert.Throws<ObjectValueCustomException>(() => r4.EndDate = new DateTime(2024, 1, 5, 9, 0, 0));
			Assert.Contains("later than report time of last checkpoint", e.Message);

			Assert.Equal("", Failing(r4));
			Checkpoint cp = r4.Checkpoints[0] as Checkpoint;
			cp.sHoleDepth = 1800;
			Assert.Contains("Hole depth of a checkpoint must lie between 1200 and 1700", Failing(r4));
			cp.sHoleDepth = 1500;
			r4.DataAtReportTime.sHoleDepth = 1400;
			Assert.Contains("Hole depth at report time must not be less than 1500", Failing(r4));

			// A second checkpoint: the day before (report 3) had one at 12:00.
			Checkpoint cp2 = r4.Checkpoints.New() as Checkpoint;
			Assert.Equal(new TimeSpan(12, 0, 0), cp2.Time);
			e = Assert.Throws<ObjectValueCustomException>(() => cp2.Time = new TimeSpan(9, 0, 0));
			Assert.Contains("between the times of its neighbours", e.Message);

			// Report 2a runs from 12:00:01 to 23:59:59.
			Checkpoint cp3 = MR(awd, 2).Checkpoints.New() as Checkpoint;
			Assert.Equal(new TimeSpan(12, 0, 2), cp3.Time);
			cp3.Time = new TimeSpan(11, 0, 0);
			Assert.Contains("inside the time interval of its report", Failing(cp3));

			// Report 2 lasts 12 h; the report of day 1 24 h.
			WorkDuration wd = r2.WorkDurations.New() as WorkDuration;
			wd.Activity = dm.GetObjects("DM_Activities")[0] as Activity;
			wd.Duration = TimeSpan.FromHours(13);
			Assert.Contains("Duration 13:00:00 of Drilling must not exceed the time interval 12:00:00 of report 2", Failing(wd));
			MudReport r1 = MR(awd, 0);
			(r1.WorkDurations.New() as WorkDuration).Duration = TimeSpan.FromHours(20);
			(r1.WorkDurations.New() as WorkDuration).Duration = TimeSpan.FromHours(5);
			Assert.Contains("must not add up to more than 24 hours", Failing(r1));
			Assert.Throws<ObjectListCustomException>(() => r1.WorkDurations.New());
			Assert.Equal(TimeSpan.FromHours(13), awd.DrillingDuration);
		}
	}
}
