/*
 * Drives the DaysBefore tray app three ways: end to end through a launched mono process, xdotool
 * input and the registry Run value; through reflection on the nested Program type that holds the
 * tray icon and its mouse-move handler; and directly on Form1 against the persisted Settings.
 * Because the app and X windows react asynchronously, each end-to-end step polls through WaitFor.
 */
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
			// The app is expected to store exactly this local path under Run, so the start and
			// post-cancel checks compare against it.
			string exe = new Uri(typeof(Form1).Assembly.CodeBase).LocalPath;
			Process app = Process.Start("mono", "\"" + exe + "\"");
			try
			{
				// The app registers itself at start, before any click.
				Assert.True(WaitFor(() => (string)RunValue() == exe));
				// trayer's panel grows from 2 pixels wide once the icon is docked in it; 13 16 is that icon's middle.
				string panel = Xdotool("search --name ^panel$");
				Assert.True(WaitFor(() => !Xdotool("getwindowgeometry " + panel).Contains("Geometry: 2x")));
				Xdotool("mousemove --window " + panel + " 13 16 click 1");
				Assert.True(WaitFor(() => Xdotool("search --onlyvisible --name ^DaysBefore$") != ""));
				// 50 110 lies on Отключить in Form1's client area, as the designer and Mono lay it out.
				string off = "mousemove --window " + Xdotool("search --onlyvisible --name ^DaysBefore$") + " 50 110 click 1";
				Xdotool(off);
				Assert.True(WaitFor(() => Xdotool("search --name ^Cancel$") != ""));
				Xdotool("key Escape");
				// Escape dismisses the confirmation as a cancel, so the process must stay alive
				// and the Run value must stay unchanged.
				Assert.True(WaitFor(() => Xdotool("search --name ^Cancel$") == ""));
				Assert.False(app.HasExited);
				Assert.Equal(exe, RunValue());
				Xdotool(off);
				// On the second click, Return accepts the dialog, so the app must remove its Run
				// value and exit within 10 seconds.
				Assert.True(WaitFor(() => Xdotool("search --name ^OK$") != ""));
				Xdotool("key Return");
				Assert.True(app.WaitForExit(10000));
				Assert.Null(RunValue());
			}
			finally
			{
				// A failed assertion would otherwise leave the mono process and its tray icon
				// behind for later tests.
				if (!app.HasExited)
				{
					app.Kill();
				}
			}
		}

		[Fact]
		public void TooltipShowsDaysToNewYearAndBirthdayAsSettingsSay()
		{
			// The only non-public nested type with a notif field is taken, and the handler is its
			// one instance method taking (object, MouseEventArgs); Single throws if either match
			// is missing or ambiguous.
			Type closure = typeof(Program).GetNestedTypes(BindingFlags.NonPublic).Single(t => t.GetField("notif") != null);
			MethodInfo mouseMove = closure.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Single(m => m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(object), typeof(MouseEventArgs) }));
			// A fresh instance lets the test supply its own icon without running Program.
			object state = Activator.CreateInstance(closure);
			using (NotifyIcon notif = new NotifyIcon())
			{
				closure.GetField("notif").SetValue(state, notif);
				DateTime today = DateTime.Today;
				// A birth date counts to its next yearly day: yesterday's comes in a year, today's is today.
				DateTime birthday = today.AddDays(-1).AddYears(-20);
				Settings.Default.newyear = true;
				Settings.Default.birthday = true;
				Settings.Default.dateTime = birthday;
				mouseMove.Invoke(state, new object[] { notif, null });
				// If today is March 10 of a non-leap year, the first count is Dec 31 minus Mar 10,
				// which is 296 days, counted to Dec 31 rather than Jan 1.
				Assert.Equal("Дней до Нового Года: " + (new DateTime(today.Year, 12, 31) - today).Days + "\nДней до дня рождения: " + (today.AddDays(-1).AddYears(1) - today).Days, notif.Text);
				Settings.Default.newyear = false;
				// A time of 6 o'clock on today's date must still give 0.
				Settings.Default.dateTime = today.AddYears(-20).AddHours(6);
				mouseMove.Invoke(state, new object[] { notif, null });
				// With the New Year line off, the newline separator is still kept.
				Assert.Equal("\nДней до дня рождения: 0", notif.Text);
				Settings.Default.birthday = false;
				mouseMove.Invoke(state, new object[] { notif, null });
				Assert.Equal("\n", notif.Text);
			}
		}

		[Fact]
		public void SettingsWindowShowsSavedSettingsAndSavesChanges()
		{
			DateTime date = new DateTime(2027, 5, 24);
			Settings.Default.newyear = false;
			Settings.Default.birthday = true;
			Settings.Default.dateTime = date;
			// The values are saved before the form is built, so Form1 must read them from storage.
			Settings.Default.Save();
			Form1 form = new Form1();
			try
			{
				form.Show();
				CheckBox newyear = (CheckBox)form.Controls["newyearcheckbox"];
				CheckBox birthday = (CheckBox)form.Controls["birthdaycheckbox"];
				DateTimePicker picker = (DateTimePicker)form.Controls["dateTimePicker1"];
				Assert.Equal(new object[] { false, true, date }, new object[] { newyear.Checked, birthday.Checked, picker.Value });
				// Reload shows that opening the form left the stored values unchanged.
				Settings.Default.Reload();
				Assert.Equal(new object[] { false, true, date }, new object[] { Settings.Default.newyear, Settings.Default.birthday, Settings.Default.dateTime });
				birthday.Checked = false;
				// Unchecking the box persists at once, without the save button.
				Settings.Default.Reload();
				Assert.False(Settings.Default.birthday);
				picker.Value = date.AddDays(1);
				((Button)form.Controls.Find("save", true)[0]).PerformClick();
				Settings.Default.Reload();
				Assert.Equal(date.AddDays(1), Settings.Default.dateTime);
			}
			finally
			{
				// Mono destroys the window once its queue runs, before the next test looks for windows named DaysBefore.
				form.Dispose();
				Application.DoEvents();
			}
		}

		// Mono rereads the registry's files only once every key on them is closed.
		private static object RunValue()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run"))
			{
				// An absent Run key yields null, the same as a removed value.
				return key?.GetValue("DaysBefore");
			}
		}

		private static string Xdotool(string args)
		{
			// Reading output to the end before WaitForExit avoids blocking on a full pipe.
			Process xdotool = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
			// Trim drops the trailing newline, so window ids fit into later commands and an empty
			// search equals "".
			string output = xdotool.StandardOutput.ReadToEnd().Trim();
			xdotool.WaitForExit();
			return output;
		}

		private static bool WaitFor(Func<bool> condition)
		{
			// Up to 100 polls 200 ms apart, about 20 seconds, and the final call returns the
			// latest result.
			for (int i = 0; i < 100 && !condition(); i++)
			{
				Thread.Sleep(200);
			}
			return condition();
		}
	}
}
