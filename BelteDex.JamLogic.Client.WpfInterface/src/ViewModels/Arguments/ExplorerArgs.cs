/*
 * Parameter object for the explorer dialog. Every constructor sets a window mode and a visible
 * container type. Some overloads add a file name, a VMS template with multi-parameters and
 * modules, or a PTSS pattern with a driving side. No constructor sets the Selected properties, the
 * folder, the criterion or the SVG path.
 */
using System;
using System.Collections.Generic;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Templates;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

/// <summary>
/// Parameter object for dialog Explorer
/// </summary>
public class ExplorerArgs : ViewModelArgs
{
    /// <summary>
    /// Uses Browse mode. VisibleType and SaveType keep their enum default values.
    /// </summary>
    public ExplorerArgs()
    {
        Mode = ExplorerWindowMode.Browse;
    }

    /// <summary>
    /// If saveType is omitted, SaveType becomes ContainerType.Unknown. The same default applies in
    /// every overload below.
    /// </summary>
    public ExplorerArgs(
        ExplorerWindowMode mode,
        ContainerType visibleType,
        ContainerType saveType = ContainerType.Unknown)
    {
        Mode = mode;
        VisibleType = visibleType;
        SaveType = saveType;
    }

    public ExplorerArgs(
        ExplorerWindowMode mode,
        ContainerType visibleType,
        string fileName,
        ContainerType saveType = ContainerType.Unknown)
    {
        Mode = mode;
        VisibleType = visibleType;
        SaveType = saveType;
        // Null, empty or whitespace-only names are stored as string.Empty, so this overload never
        // leaves FileName null. Every other constructor leaves it null.
        FileName = string.IsNullOrWhiteSpace(fileName) ? string.Empty : fileName;
    }

    public ExplorerArgs(
        ExplorerWindowMode mode,
        ContainerType visibleType,
        VmsTemplate template,
        MultiParameters multiParameters,
        List<Module> modules,
        ContainerType saveType = ContainerType.Unknown)
    {
        Mode = mode;
        VisibleType = visibleType;
        SaveType = saveType;
        Template = template;
        MultiParameters = multiParameters;
        Modules = modules;
    }

    public ExplorerArgs(
        ExplorerWindowMode mode,
        ContainerType visibleType,
        Pattern ptssPattern,
        DrivingSide drivingSide,
        ContainerType saveType = ContainerType.Unknown)
    {
        Mode = mode;
        VisibleType = visibleType;
        SaveType = saveType;
        // This is the only constructor that sets FilterPhasePlan to true; every other overload
        // leaves it false.
        FilterPhasePlan = true;
        PtssPattern = ptssPattern;
        DrivingSide = drivingSide;
    }

    public ExplorerWindowMode Mode { get; set; }

    public ContainerType VisibleType { get; set; }

    public ContainerType SaveType { get; set; }

    public VmsTemplate Template { get; set; }

    public MultiParameters MultiParameters { get; set; }

    public List<Module> Modules { get; set; }

    public bool FilterPhasePlan { get; set; }

    public Pattern PtssPattern { get; set; }

    public DrivingSide DrivingSide { get; set; }

    public string FileName { get; set; }

    public int Folder { get; set; }

    public IEnumerable<ContainerBase> SelectedFiles { get; set; }

    public ContainerBase SelectedFile { get; set; }
    public Folder SelectedFolder { get; set; }
    public string SelectedFileName { get; set; }
    public int SelectedId { get; set; }

    public Func<ContainerBase, bool> Criterion { get; set; }

    public string SvgPath { get; set; }
}
