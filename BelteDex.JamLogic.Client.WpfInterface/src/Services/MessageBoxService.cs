/*
 * Shows the client's dialogs, all owned by the current JamLogic window. Message boxes use task
 * dialogs, value editors go through the presenters with argument objects that carry the edited
 * value back, and file and folder pickers use WinForms dialogs owned through a handle wrapper.
 * ShowException runs on JlContext.Scheduler and relies on FormatException. FormatException walks
 * the inner-exception chain, drops transient gRPC failures, and parses handler errors into a title
 * and a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;
using TaskDialogInterop;
using BelteDex.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Services.Interfaces;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Client.WpfInterface.Views;
using Grpc.Core;

namespace BelteDex.JamLogic.Client.WpfInterface.Services
{
	public class MessageBoxService : IMessageBoxService
	{
		/// <summary>
		/// Adapts a raw window handle to the WinForms owner interface, because the WinForms dialogs
		/// below cannot take a WPF Window as owner.
		/// </summary>
		public class WindowWrapper : System.Windows.Forms.IWin32Window
		{
			private readonly IntPtr _hwnd;

			public WindowWrapper(IntPtr handle)
			{
				this._hwnd = handle;
			}

			public IntPtr Handle
			{
				get
				{
					return _hwnd;
				}
			}
		}

		public TaskDialogSimpleResult Show(string text)
		{
			return TaskDialog.ShowMessage(JamLogicWindow.CurrentWindow, text);
		}

		public TaskDialogSimpleResult Show(string text, string caption, TaskDialogCommonButtons button, TaskDialogIcon icon)
		{
			return TaskDialog.ShowMessage(JamLogicWindow.CurrentWindow, text, caption, button, icon);
		}

		public TaskDialogResult Show(string text, string caption, string[] customButtons, TaskDialogIcon icon)
		{
			return TaskDialog.Show(new TaskDialogOptions
			{
				Owner = JamLogicWindow.CurrentWindow,
				Content = text,
				Title = caption,
				CustomButtons = customButtons,
				MainIcon = icon
			});
		}

		public QuestionWindowResult AskQuestion(string text, string caption)
		{
			return BelteDex.Controls.QuestionWindow.ShowDialog(JamLogicWindow.CurrentWindow, text, caption);
		}

		public bool? EditString(string text, string caption, string iconKey, string currentValue, out string newValue, int maxLength = 0)
		{
			var args = new EditStringArgs(caption, iconKey, text, currentValue, false, maxLength);
			var result = JlContext.Presenters.PresentEditStringWindow(args).ShowModal();

			// A cancelled or closed dialog (false or null) gives a null newValue, so callers
			// should check the return value first. The two editors below follow the same rule.
			if (result.HasValue && result.Value)
			{
				newValue = args.Value;
			}
			else
			{
				newValue = null;
			}

			return result;
		}

		public bool? EditDateTime(string title, string description, DateTime? date, out DateTime? newValue)
		{
			var arg = new EditDateTimeArgs(title, description, date);
			var result = JlContext.Presenters.PresentEditDateTimeWindow(arg).ShowModal();

			if (result.HasValue && result.Value)
			{
				newValue = arg.Date;
			}
			else
			{
				newValue = null;
			}

			return result;
		}

		public bool? EditTimeSpan(string title, string description, TimeSpan? time, out TimeSpan? newValue)
		{
			var arg = new EditTimeSpanArgs(title, description, time);
			var result = JlContext.Presenters.PresentEditTimeSpanWindow(arg).ShowModal();

			if (result.HasValue && result.Value)
			{
				newValue = arg.Time;
			}
			else
			{
				newValue = null;
			}

			return result;
		}
		public void ShowString(string text, string caption, string value)
		{
			// Reuses the string edit window, passing true where EditString passes false and a
			// length of 0. The dialog result is ignored.
			var args = new EditStringArgs(caption, string.Empty, text, value, true, 0);
			JlContext.Presenters.PresentEditStringWindow(args).ShowModal();
		}

		public bool SaveFile(string defaultExtension, string extensions, out string filePath, string fileName)
		{
			var dialog = new SaveFileDialog
			{
				DefaultExt = defaultExtension,
				Filter = extensions,
				RestoreDirectory = true,
				FileName = fileName
			};

			// This dialog takes the WPF Window directly, unlike the WinForms pickers below.
			var result = dialog.ShowDialog(JamLogicWindow.CurrentWindow);
			filePath = result.Value ? dialog.FileName : null;
			return result.Value;
		}

		public bool OpenFile(string extensions, out string filePath)
		{
			var dialog = new System.Windows.Forms.OpenFileDialog
			{
				Filter			= extensions,
				CheckFileExists = true,
				CheckPathExists = true,
				RestoreDirectory= true,
				Multiselect		= false,
				ValidateNames	= true
			};

			// WindowInteropHelper supplies the HWND of the current WPF window, so the WinForms
			// dialog is modal to it.
			WindowWrapper window = new WindowWrapper((new WindowInteropHelper(JamLogicWindow.CurrentWindow)).Handle);
			var result = dialog.ShowDialog(window);
			filePath = result == System.Windows.Forms.DialogResult.OK ? dialog.FileName : null;
			return result == System.Windows.Forms.DialogResult.OK;
		}

		public bool OpenFolder(string caption, out string filePath)
		{
			var dialog = new System.Windows.Forms.FolderBrowserDialog
			{
				ShowNewFolderButton = true,
				Description = caption
			};

			WindowWrapper window = new WindowWrapper((new WindowInteropHelper(JamLogicWindow.CurrentWindow)).Handle);
			var result = dialog.ShowDialog(window);
			filePath = result == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : null;
			return result == System.Windows.Forms.DialogResult.OK;
		}

		public void ShowException(Exception ex)
		{
			Scheduler.Schedule(JlContext.Scheduler,
				() =>
				{
					// If there is no current window, falls back to the first open MainWindow. Both
					// lookups can yield null.
					var window = JamLogicWindow.CurrentWindow ?? Application.Current.Windows.OfType<Window>().FirstOrDefault(t => t is MainWindow);
					bool error = FormatException(ex, out var message, out var title, out var simpleMessage);
					// Returns silently for connection or authentication failures found by
					// FormatException anywhere in the exception chain: the client reports those
					// on Client.Faults, which opens the service health window.
					if (error)
					{
						return;
					}
					// A parsed handler error shows the extracted message. Any other error shows
					// the exception with its type name as the title.
					if (simpleMessage)
					{
						ErrorWindow.Show(window, ex, message, title);
					}
					else
					{
						ErrorWindow.Show(window, ex, title);
					}

				});
		}

		public bool FormatException(Exception ex, out string message, out string title, out bool simpleMessage)
		{
			// The defaults come from the outermost exception, and only a handler RpcException
			// found in the chain replaces them.
			simpleMessage = false;
			message = ex.Message;
			title = ex.GetType().Name;

			do
			{
				if (ex is RpcException rpcException)
				{
					switch (rpcException.StatusCode)
					{
						// These status codes end the walk at once with true, wherever they occur
						// in the chain.
						case StatusCode.DeadlineExceeded:
						case StatusCode.Unavailable:
						case StatusCode.Unauthenticated:
							return true;

						default:
							string fullMessage = rpcException.Status.Detail;
							// Example: the detail "Exception was thrown by handler.
							// InvalidOperationException: Item locked" is split on whitespace into
							// "InvalidOperationException:", "Item" and "locked". That gives the
							// title "InvalidOperationException" and the message "Item locked".
							if (fullMessage.StartsWith("Exception was thrown by handler. "))
							{
								fullMessage = fullMessage.Replace("Exception was thrown by handler. ", string.Empty);
								var splittedMessage = fullMessage.Split();
								if (splittedMessage.Any())
								{
									title = splittedMessage[0].Replace(":", string.Empty);
									message = string.Join(" ", splittedMessage.Skip(1));
									simpleMessage = true;
								}
							}
							break;
					}
				}
				// The walk continues after a match, so a deeper handler RpcException overwrites
				// the title and message set by an outer one.
				ex = ex.InnerException;
			} while (ex != null);

			return false;
		}

		public string SelectString(string text, string caption, List<string> choices)
		{
			var dialogResult = TaskDialog.Show(new TaskDialogOptions
			{
				Content = text,
				Title = caption,
				Owner = JamLogicWindow.CurrentWindow,
				CustomButtons = choices.ToArray(),
				AllowDialogCancellation = true
			});

			// Cancelling leaves no custom button result, so the empty string means nothing was
			// chosen.
			string result = string.Empty;

			if (dialogResult.CustomButtonResult.HasValue)
			{
				// The button index maps back into choices in the same order, because the buttons
				// were built from this list.
				result = choices.ElementAt(dialogResult.CustomButtonResult.Value);
			}

			return result;
		}
	}
}
