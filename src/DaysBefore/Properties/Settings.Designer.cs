using System;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DaysBefore.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.3.0.0"), CompilerGenerated]
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool newyear
		{
			get
			{
				return (bool)this["newyear"];
			}
			set
			{
				this["newyear"] = value;
			}
		}

		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		[UserScopedSetting]
		public bool birthday
		{
			get
			{
				return (bool)this["birthday"];
			}
			set
			{
				this["birthday"] = value;
			}
		}

		[DebuggerNonUserCode]
		[DefaultSettingValue("2018-05-24")]
		[UserScopedSetting]
		public DateTime dateTime
		{
			get
			{
				return (DateTime)this["dateTime"];
			}
			set
			{
				this["dateTime"] = value;
			}
		}

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}
	}
}
