/*
 * Sets up the client's culture and holds its persisted user settings, and runs a single-flight
 * update check that starts a background download. Initialize must run before Quit, because it
 * creates the named mutex that Quit disposes. CheckForUpdate stores what it finds in UpdateInfo
 * and pushes download progress to UpdateProgress. The settings properties read from
 * Settings.Default and save only when a setter gets a new, allowed value.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Extensions.Logging;
using BelteDex.JamLogic.Client.CommTest;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.Properties;
using BelteDex.JamLogic.Client.WpfInterface.Services.Interfaces;
using Velopack;
using WPFLocalizeExtension.Engine;

namespace BelteDex.JamLogic.Client.WpfInterface.Services;

public class ApplicationService : IApplicationService
{
    /// <summary>
    /// Holds 0 when free and 1 while a CheckForUpdate call is running. It is swapped atomically, so
    /// an overlapping call returns at once instead of checking a second time.
    /// </summary>
    private int _updateLock;
    /// <summary>
    /// Set once an update has been found and never reset here, so every later check returns early
    /// after the download has started.
    /// </summary>
    private bool _updateFound;
    private Mutex _appMutex;

    public void Initialize()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        if (!string.IsNullOrEmpty(LastUserLanguage))
        {
            culture = new CultureInfo(LastUserLanguage);
        }
        else
        {
            // With no stored language, this run keeps CurrentCulture, while the UI culture name is
            // saved so the next start uses it. The setter saves only a non-empty value that has
            // changed.
            this.LastUserLanguage = Thread.CurrentThread.CurrentUICulture.Name;
        }

        if (culture.Name == "fr-CA")
        {
            // CurrentCulture can be read-only, and its DateTimeFormat throws on assignment then,
            // so a writable clone is edited instead.
            if (culture.IsReadOnly)
            {
                culture = culture.Clone() as CultureInfo;
            }
            // Forces 24-hour times with colon separators, for example 14:05:09 for long times and
            // 14:05 for short ones.
            culture.DateTimeFormat.FullDateTimePattern = "dddd d MMMM yyyy HH:mm:ss";
            culture.DateTimeFormat.LongTimePattern = "HH:mm:ss";
            culture.DateTimeFormat.ShortTimePattern = "HH:mm";
            culture.DateTimeFormat.TimeSeparator = ":";
        }
        // The culture goes to this thread, the localization engine, threads started later and the
        // dispatcher thread, so formatting matches everywhere.
        Thread.CurrentThread.CurrentCulture = culture;
        Thread.CurrentThread.CurrentUICulture = culture;
        LocalizeDictionary.Instance.Culture = culture;
        CultureInfo.DefaultThreadCurrentCulture = culture;
        CultureInfo.DefaultThreadCurrentUICulture = culture;
        Application.Current.Dispatcher.Thread.CurrentCulture = culture;
        Application.Current.Dispatcher.Thread.CurrentUICulture = culture;

        // Created already owned by this thread and kept in a field until Quit disposes it.
        _appMutex = new Mutex(true, "JamLogicNBusCore");
    }

    public void Quit()
    {
        _appMutex.Dispose();
        Application.Current.Shutdown();
    }

    public void CommTest(IWindow owner)
    {
        Window commTest = new BelteDex.JamLogic.Client.CommTest.CommTest();
        commTest.Owner = (owner as JamLogicWindow).Handle as Window;
        commTest.ShowDialog();
    }

    public async Task CheckForUpdate()
    {
        bool lockWasTaken = false;
        try
        {
            // Sets the lock to 1 only if it was 0. A concurrent call sees 1 and returns without
            // touching the lock.
            lockWasTaken = Interlocked.CompareExchange(ref this._updateLock,  1, 0) == 0;
            if (!lockWasTaken)
            {
                return;
            }

            if (_updateFound)
            {
                return;
            }
            var applicationService = JlContext.Application;
            // Resumes on the captured context, so the code after this await runs where the caller
            // started.
            applicationService.UpdateInfo = await JlContext.Application.UpdateManager.CheckForUpdatesAsync()
                .ConfigureAwait(true);
            if (JlContext.Application.UpdateInfo != null)
            {
                _updateFound = true;
                // This task is not awaited, so CheckForUpdate returns while the download continues
                // and download errors are only logged. Progress values reach UpdateProgress
                // subscribers, and 100 is pushed once the download completes.
                Task.Run(async  () =>
                {
                    try
                    {
                        await JlContext.Application.UpdateManager.DownloadUpdatesAsync(
                            JlContext.Application.UpdateInfo,
                            progress => JlContext.Application.UpdateProgress.OnNext(progress));
                        JlContext.Application.UpdateProgress.OnNext(100);
                    }
                    catch (Exception ex)
                    {
                        Program.Log.LogError(ex, "Error while updating");
                    }
                });
            }
        }
        catch (Exception ex)
        {
            Program.Log.LogError(ex, "Error while updating");
        }
        finally
        {
            // Only the call that took the lock releases it, so a concurrent call that returned
            // early cannot free a lock another call holds.
            if (lockWasTaken)
            {
                Volatile.Write(ref _updateLock, 0);
            }
        }
    }

    public StringCollection Servers => Settings.Default.Servers;

    public bool AutoChooseServer => Settings.Default.AutoChooseServer;

    public string LastSelectedServer
    {
        get => Settings.Default.LastSelectedServer;
        set
        {
            // Empty values are ignored, so this setting cannot be cleared here, and Save runs only
            // on a real change. The other string setters follow the same rule.
            if (string.IsNullOrEmpty(value)
                || Settings.Default.LastSelectedServer == value)
            {
                return;
            }

            Settings.Default.LastSelectedServer = value;
            Settings.Default.Save();
        }
    }

    public string LastUserLanguage
    {
        get => Settings.Default.LastUserLanguage;
        set
        {
            if (string.IsNullOrEmpty(value)
                || Settings.Default.LastUserLanguage == value)
            {
                return;
            }

            Settings.Default.LastUserLanguage = value;
            Settings.Default.Save();
        }
    }

    public bool LastCompatibilityMode
    {
        get => Settings.Default.LastCompatibilityMode;
        set
        {
            // Booleans have no empty case, and an unchanged value skips the Save.
            if (Settings.Default.LastCompatibilityMode == value)
            {
                return;
            }

            Settings.Default.LastCompatibilityMode = value;
            Settings.Default.Save();
        }
    }

    public string LastLogin
    {
        get => Settings.Default.LastLogin;
        set
        {
            if (string.IsNullOrEmpty(value)
                || Settings.Default.LastLogin == value)
            {
                return;
            }

            Settings.Default.LastLogin = value;
            Settings.Default.Save();
        }
    }

    public bool UseNetNamedPipes => Settings.Default.UseNetNamedPipes;

    public bool ShowToolbar
    {
        get => Settings.Default.ShowToolbar;
        set
        {
            if (Settings.Default.ShowToolbar == value)
            {
                return;
            }

            Settings.Default.ShowToolbar = value;
            Settings.Default.Save();
        }
    }

    public int SelectedFolder { get; set; }

    public UpdateManager UpdateManager { get; set; }

    public UpdateInfo UpdateInfo { get; set; }

    public Subject<int> UpdateProgress { get; set; } = new Subject<int>();
}
