using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DaysBefore.Properties;
using Microsoft.Win32;
using Xunit;

namespace DaysBefore.Tests
{
	// Runs on an X display with a system tray: see the README's test command.
	public class DaysBeforeTests
	{
		[Fact]
		public void StartRegistersAutorunAndOffAsksThenRemovesItAndExits()
		{
			string exe = new Uri(typeof(Form1).Assembly.CodeBase).LocalPath;
			Process app = Process.Start("mono", "\"" + exe + "\"");
			try
			{
				Assert.True(WaitFor(() => (string)RunValue() == exe));
				// trayer's panel grows from 2 pixels wide once the icon is docked in it; 13 16 is that icon's middle.
				string panel = Xdotool("search --name ^panel$");
				Assert.True(WaitFor(() => !Xdotool("getwindowgeometry " + panel).Contains("Geometry: 2x")));
				Xdotool("mousemove --window " + panel + " 13 16 click 1");
				Assert.True(WaitFor(() => Xdotool("search --name ^DaysBefore$") != ""));
				// 50 110 lies on Отключить in Form1's client area, as the designer and Mono lay it out.
				string off = "mousemove --window " + Xdotool("search --name ^DaysBefore$") + " 50 110 click 1";
				Xdotool(off);
				Assert.True(WaitFor(() => Xdotool("search --name ^Cancel$") != ""));
				Xdotool("key Escape");
				Assert.True(WaitFor(() => Xdotool("search --name ^Cancel$") == ""));
				Assert.False(app.HasExited);
				Assert.Equal(exe, RunValue());
				Xdotool(off);
				Assert.True(WaitFor(() => Xdotool("search --name ^OK$") != ""));
				Xdotool("key Return");
				Assert.True(app.WaitForExit(10000));
				Assert.Null(RunValue());
			}
			finally
			{
				if (!app.HasExited)
				{
					app.Kill();
				}
			}
		}

		[Fact]
		public void TooltipShowsDaysToNewYearAndBirthdayAsSettingsSay()
		{
			Type closure = typeof(Program).GetNestedTypes(BindingFlags.NonPublic).Single(t => t.GetField("notif") != null);
			MethodInfo mouseMove = closure.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Single(m => m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(object), typeof(MouseEventArgs) }));
			object state = Activator.CreateInstance(closure);
			using (NotifyIcon notif = new NotifyIcon())
			{
				closure.GetField("notif").SetValue(state, notif);
				DateTime today = DateTime.Today;
				Settings.Default.newyear = true;
				Settings.Default.birthday = true;
				Settings.Default.dateTime = new DateTime(today.Year + 1, 5, 24);
				mouseMove.Invoke(state, new object[] { notif, null });
				Assert.Equal("Дней до Нового Года: " + (new DateTime(today.Year, 12, 31) - today).Days + "\nДней до дня рождения: " + (new DateTime(today.Year + 1, 5, 24) - today).Days, notif.Text);
				Settings.Default.newyear = false;
				Settings.Default.birthday = false;
				mouseMove.Invoke(state, new object[] { notif, null });
				Assert.Equal("\n", notif.Text);
			}
		}

		// Mono rereads the registry's files only once every key on them is closed.
		private static object RunValue()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run"))
			{
				return key?.GetValue("DaysBefore");
			}
		}

		private static string Xdotool(string args)
		{
			Process xdotool = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
			string output = xdotool.StandardOutput.ReadToEnd().Trim();
			xdotool.WaitForExit();
			return output;
		}

		private static bool WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 100 && !condition(); i++)
			{
				Thread.Sleep(200);
			}
			return condition();
		}
	}
}
