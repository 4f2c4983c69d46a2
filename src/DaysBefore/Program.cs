/*
 * Registers this executable under the current user's Run key so it starts with Windows, then lives
 * only as a tray icon. Clicking the icon opens a settings window, and hovering rebuilds the
 * tooltip from the saved settings.
 */
using System;
using System.Windows.Forms;
using DaysBefore.Properties;
using Microsoft.Win32;

namespace DaysBefore
{
	public class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			string executablePath = Application.ExecutablePath;
			RegistryKey registryKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run\\");
			try
			{
				registryKey.SetValue("DaysBefore", executablePath);
				registryKey.Close();
			}
			catch
			{
				MessageBox.Show("Не удалось изменить значение для автозапуска в реестре.\n\nПрограмма будет закрыта, от греха подальше.", "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// Exits before the tray icon exists if the Run key could not be written.
				Environment.Exit(0);
			}
			NotifyIcon notif = new NotifyIcon();
			notif.Icon = Resources.DBLogo;
			notif.Text = "<Loading>";
			notif.Visible = true;
			// Each click creates a new Form1, so several windows can be open at once.
			notif.Click += delegate(object sender, EventArgs e)
			{
				new Form1().Show();
			};
			notif.MouseMove += delegate
			{
				string newYearText = "";
				string birthdayText = "";
				if (Settings.Default.newyear)
				{
					// The twelve month lengths add up to 365 or 366, so on the last day of the
					// year this shows 0.
					newYearText = "Дней до Нового Года: " + (DateTime.DaysInMonth(DateTime.Today.Year, 1) + DateTime.DaysInMonth(DateTime.Today.Year, 2) + DateTime.DaysInMonth(DateTime.Today.Year, 3) + DateTime.DaysInMonth(DateTime.Today.Year, 4) + DateTime.DaysInMonth(DateTime.Today.Year, 5) + DateTime.DaysInMonth(DateTime.Today.Year, 6) + DateTime.DaysInMonth(DateTime.Today.Year, 7) + DateTime.DaysInMonth(DateTime.Today.Year, 8) + DateTime.DaysInMonth(DateTime.Today.Year, 9) + DateTime.DaysInMonth(DateTime.Today.Year, 10) + DateTime.DaysInMonth(DateTime.Today.Year, 11) + DateTime.DaysInMonth(DateTime.Today.Year, 12) - DateTime.Today.DayOfYear);
				}
				if (Settings.Default.birthday)
				{
					DateTime dateTime = Settings.Default.dateTime;
					int years = DateTime.Today.Year - dateTime.Year;
					// If this year's birthday has already passed, count to next year's; if it is
					// today, the result is 0.
					if (dateTime.AddYears(years).Date < DateTime.Today)
					{
						years++;
					}
					birthdayText = "Дней до дня рождения: " + dateTime.AddYears(years).Date.Subtract(DateTime.Today.Date).Days;
				}
				notif.Text = newYearText + "\n" + birthdayText;
			};
			// Runs the message loop with no main form until Environment.Exit is called, as Form1's
			// off button does.
			Application.Run();
		}
	}
}
