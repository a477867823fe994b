/*
 * Backs a dialog for picking a custom Waze message. The constructor checks the webinfo admin
 * right, then starts an async fetch whose result replaces SourceList. Add saves a non-blank
 * NewMsg, rebuilds SourceList from the list the save returns, and clears the input. Select sets
 * the window result to true and closes it, while Cancel only closes it. Window must be set before
 * either command runs. SelectedMessage is only stored here.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive;
using ReactiveUI;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Security;
using Rights = BelteDex.JamLogic.Model.Security.Rights;
using DynamicData.Binding;
using System.Reactive.Linq;
using System;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class WazeCustomMessageSelectorViewModel : ReactiveObject, IViewModel
    {
        private bool _isAdmin;
        public IWindow? Window { get; set; }


        public WazeCustomMessageSelectorViewModel(WazeCustomMessageSelectorArgs args)
        {
            this.IsAdmin = JlContext.Client.ClientPermissions.HavePermissions(Rights.AdminRights.webinfo_admin);

            IEnumerable<WazeBankMessage> list;

            // The load is not awaited by the constructor, so SourceList stays unset until the
            // fetch completes.
            RxHelpers.SubscribeEx(
                Observable.StartAsync(async () =>
                {
                    list = await JlContext.Client.GetWazeCustomMessages();
                    SourceList = new ObservableCollection<WazeBankMessage>(list);
                }));


            Add = ReactiveCommand.CreateFromTask(async () =>
            {
                // Blank or whitespace-only input is ignored without calling the server.
                if (string.IsNullOrWhiteSpace(NewMsg))
                    return;

                // The save returns the whole message list, so the collection is replaced rather
                // than appended to.
                list = await JlContext.Client.SaveWazeCustomMessage(new WazeBankMessage()
                {
                    Message = NewMsg
                });
                SourceList = new ObservableCollection<WazeBankMessage>(list);
                // This line is reached only after the save succeeds, so a failed save keeps the
                // typed text.
                NewMsg = string.Empty;
            });

            Select = ReactiveCommand.Create(() =>
                 {
                     // The result is set before closing so the opener sees an accepted choice.
                     this.Window.Result = true;
                     this.Window.CloseWindow();
                 });

            Cancel = ReactiveCommand.Create(() =>
            {
                this.Window.CloseWindow();
            });
        }

        public bool IsAdmin
        {
            get => _isAdmin;
            set => this.RaiseAndSetIfChanged(ref _isAdmin, value);
        }


        private string _newMsg = string.Empty;
        public string NewMsg
        {
            get => _newMsg;
            set => this.RaiseAndSetIfChanged(ref _newMsg, value);
        }

        private WazeBankMessage? _selectedMessage;
        public WazeBankMessage? SelectedMessage
        {
            get => _selectedMessage;
            set => this.RaiseAndSetIfChanged(ref _selectedMessage, value);
        }

        /// <summary>
        /// The constructor's async load fills this.
        /// </summary>
        private ObservableCollection<WazeBankMessage> _sourceList = null!;
        public ObservableCollection<WazeBankMessage> SourceList
        {
            get => _sourceList;
            set => this.RaiseAndSetIfChanged(ref _sourceList, value);
        }

        public ReactiveCommand<Unit, Unit> Add { get; protected set; } = null!;

        public ReactiveCommand<Unit, Unit> Select { get; protected set; } = null!;
        public ReactiveCommand<Unit, Unit> Cancel { get; protected set; } = null!;

    }
}
