using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace toScrapBook.Tests
{
	/// <summary>
	/// Runs each test on a UI thread of its own with Form1 made and shown as Program does, calls
	/// Form1's handlers as their controls do, holds Shift, and answers the modal dialogs a
	/// handler opens from a timer.
	/// </summary>
	internal static class Ui
	{
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		public static void Run(Action<Form1> test)
		{
			Exception error = null;
			Thread thread = new Thread(delegate ()
			{
				try
				{
					using (Form1 form = new Form1())
					{
						form.Show();
						Application.DoEvents();
						test(form);
					}
				}
				catch (Exception e)
				{
					error = e;
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		/// <summary>Calls a button's handler, with Shift held when shift is true.</summary>
		public static void Click(Form1 form, string handler, bool shift = false)
		{
			Call(form, handler, shift, form, EventArgs.Empty);
		}

		public static object Call(object target, string method, bool shift, params object[] args)
		{
			Shift(shift);
			try
			{
				return target.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			finally
			{
				Shift(false);
			}
		}

		public static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, Any).GetValue(target);
		}

		public static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, Any).SetValue(target, value);
		}

		/// <summary>Mono keeps the keyboard state in its X11 driver; Control.ModifierKeys reads it.</summary>
		public static void Shift(bool down)
		{
			Type xplat = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
			object driver = xplat.GetField("driver", Any).GetValue(null);
			object keyboard = driver.GetType().GetField("Keyboard", Any).GetValue(driver);
			byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", Any).GetValue(keyboard);
			keys[(int)Keys.ShiftKey] = (byte)(down ? 0x80 : 0);
		}

		/// <summary>Answers the modal dialogs that come up next, one answer each, in order.</summary>
		public static void Answer(params Action<Form>[] answers)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
			Form last = null;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
				if (dialog == null || dialog == last || queue.Count == 0)
					return;
				last = dialog;
				queue.Dequeue()(dialog);
				if (queue.Count == 0)
					timer.Stop();
			};
			timer.Start();
		}

		public static Action<Form> Reply(DialogResult result)
		{
			return dialog => dialog.DialogResult = result;
		}

		/// <summary>Types the file name into Mono's file dialog and presses its Open or Save button.</summary>
		public static Action<Form> File(string path)
		{
			return dialog =>
			{
				dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
				((Button)dialog.AcceptButton).PerformClick();
			};
		}

		/// <summary>Sets a dialog of type T as the user would, then presses OK.</summary>
		public static Action<Form> Ok<T>(Action<T> fill) where T : Form
		{
			return dialog =>
			{
				fill((T)dialog);
				dialog.DialogResult = DialogResult.OK;
			};
		}
	}
}
