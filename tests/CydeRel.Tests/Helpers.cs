/*
 * Shared plumbing for the UI tests. StartFormMain resets the dialog watchers, shows a FormMain and
 * waits for its first tab. Two WinForms timers then scan Application.OpenForms every 100 ms: one
 * closes message boxes and records their text in MessageBoxTexts, the other hands each registered
 * dialog its one-shot answer. The timers tick only while a message loop runs, which means a modal
 * dialog's own loop or Pump's DoEvents calls. Field and Call reach private members by walking up
 * the type chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CydeRel.Tests
{
	// Drives the program's windows from a test: closes message boxes (keeping their text), answers
	// modal dialogs, pumps messages, and reaches the forms' private members.
	static class Helpers
	{
		public const string SettingsKey = "Software\\Alvafen\\Explorer";
		public static readonly string CachePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/Alvafen";
		public static readonly List<string> MessageBoxTexts = new List<string>();
		private static readonly Dictionary<Type, Action<Form>> DialogActions = new Dictionary<Type, Action<Form>>();
		private static readonly List<System.Windows.Forms.Timer> Timers = new List<System.Windows.Forms.Timer>();

		// Two timers: a dialog's answer may itself open a message box, which the other one closes.
		public static void WatchDialogs()
		{
			// Clears the texts and answers left by the previous start, and disposes its timers so
			// the old ones stop ticking.
			MessageBoxTexts.Clear();
			DialogActions.Clear();
			foreach (System.Windows.Forms.Timer Old in Timers)
			{
				Old.Dispose();
			}
			Timers.Clear();
			Watch(Open =>
			{
				if (Open.GetType().Name == "MessageBoxForm")
				{
					// Recognises message boxes by their internal form type name and reads their
					// private msgbox_text field.
					MessageBoxTexts.Add(Field<string>(Open, "msgbox_text"));
					Open.Close();
				}
			});
			Watch(Open =>
			{
				// Only a visible dialog is answered. Its entry is removed before the answer runs,
				// so the next tick does not run it again while the form is still open.
				if (Open.Visible && DialogActions.ContainsKey(Open.GetType()))
				{
					Action<Form> Answer = DialogActions[Open.GetType()];
					DialogActions.Remove(Open.GetType());
					Answer(Open);
				}
			});
		}

		private static void Watch(Action<Form> Check)
		{
			System.Windows.Forms.Timer DialogTimer = new System.Windows.Forms.Timer { Interval = 100 };
			DialogTimer.Tick += (sender, e) =>
			{
				// Copies the list first because Check may close a form, and closing one changes
				// OpenForms during the loop.
				foreach (Form Open in Application.OpenForms.Cast<Form>().ToList())
				{
					Check(Open);
				}
			};
			DialogTimer.Start();
			Timers.Add(DialogTimer);
		}

		// The next dialog of type T that opens gets Answer.
		public static void OnDialog<T>(Action<T> Answer) where T : Form
		{
			// A later call for the same type replaces an answer that has not been used yet.
			DialogActions[typeof(T)] = Open => Answer((T)Open);
		}

		public static FormMain StartFormMain()
		{
			WatchDialogs();
			FormMain Main = new FormMain();
			Main.Show();
			// A new FormMain is ready once its first tab exists.
			Pump(() => Tabs(Main).TabCount == 1);
			return Main;
		}

		public static void Pump(Func<bool> Until)
		{
			// Waits at most 10 seconds in 20 ms steps; the final assertion fails the test if Until
			// never held.
			DateTime End = DateTime.Now.AddSeconds(10);
			while (!Until() && DateTime.Now < End)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.True(Until());
		}

		public static TabControl Tabs(FormMain Main)
		{
			return Field<TabControl>(Main, "TabMain");
		}

		public static WebBrowserA SelectedBrowser(FormMain Main)
		{
			return (WebBrowserA)Tabs(Main).SelectedTab.Controls[0];
		}

		public static void DeleteSettings()
		{
			// Does nothing when the key is absent, since throwOnMissingSubKey is false.
			Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
		}

		public static RegistryKey Settings()
		{
			// Returns null while the key does not exist; a FormMain start creates it.
			return Registry.CurrentUser.OpenSubKey(SettingsKey, true);
		}

		public static T Field<T>(object Owner, string Name)
		{
			// Walks from the runtime type through its bases, because GetField does not return
			// private fields declared on a base class.
			for (Type t = Owner.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (fi != null)
				{
					return (T)fi.GetValue(Owner);
				}
			}
			throw new MissingFieldException(Owner.GetType().Name, Name);
		}

		public static object Call(object Owner, string Name, params object[] Args)
		{
			for (Type t = Owner.GetType(); t != null; t = t.BaseType)
			{
				// DeclaredOnly limits each step to that type's own methods, so protected handlers
				// such as OnMouseClick are found on the base that declares them. By-ref arguments
				// the method writes land back in Args.
				MethodInfo mi = t.GetMethod(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (mi != null)
				{
					return mi.Invoke(Owner, Args);
				}
			}
			throw new MissingMethodException(Owner.GetType().Name, Name);
		}
	}
}
