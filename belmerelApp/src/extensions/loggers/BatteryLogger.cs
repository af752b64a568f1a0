using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using Image = System.Drawing.Image;

namespace belmerel.extensions.loggers
{
	/// <summary>
	/// 电池记录器
	/// 用以给出低电量提示
	/// 自动截止在10%电量以下时给出提示
	/// </summary>
	public class BatteryLogger :IBelmerelPeriodicLogger
	{
		#region IBelmerelPeriodicLogger Members

		public TimeSpan Interval()
		{
			return new TimeSpan(0,1,0);
		}

		#endregion
		#region IBelmerelLogger Members

		public belmerel.LoggerLaunchEvent LoggerLaunchEvent()
		{
			return belmerel.LoggerLaunchEvent.Periodic;
		}

		public void Log(IBelmerel belmerel, belmerel.LoggerLaunchEvent currentEvent)
		{
			Task.Factory.StartNew(() =>
				                       {
				                       	var powerLineStatus = System.Windows.Forms.SystemInformation.PowerStatus.PowerLineStatus;
				                       	var percentage = System.Windows.Forms.SystemInformation.PowerStatus.BatteryLifePercent;
				                       	if (powerLineStatus == System.Windows.Forms.PowerLineStatus.Offline&&percentage<0.1)
				                       	{
				                       		belmerel.PrivateCommand("BatteryWarning");
				                       	}
				                       	else
				                       	{
				                       		belmerel.PrivateCommand("CancelBatteryWarning");
				                       	}
				                       });
		}
		#endregion

		#region IBelmerelExtensionBase Members

		public string ExtensionName()
		{
			return "BatteryDetector";
		}

		public string ExtensionDescription()
		{
			return "检测电池电量";
		}

		public belmerel.ExtensionType ExtensionType()
		{
			return belmerel.ExtensionType.Logger;
		}

		public string ExtensionCertCode()
		{
			throw new NotSupportedException();
		}

		public bool CapableToRun()
		{
			return true;
		}

		#endregion



		#region IDisposable Members

		public void Dispose()
		{
			//Nothing to do
		}

		#endregion


	}
}
