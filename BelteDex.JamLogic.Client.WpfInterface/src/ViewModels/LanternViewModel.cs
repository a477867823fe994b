/*
 * Turns a list of lamp info records into display data for lantern controls. LampViewModel maps
 * each lamp type to an aspect colour and flags lamps whose status is not Ok. LanternViewModel
 * builds one such entry per lamp and sizes the control from the count. DadLanternViewModel picks
 * out only the left red lamp and the two yellow lamps by type.
 */
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.VIP16.CarteTete;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class LampViewModel : ReactiveObject
    {
        public LampViewModel(CarteTeteLampInfoObject model)
        {
            // A null model leaves Color at its enum default and Defect false. DadLanternViewModel
            // passes null when no lamp of the wanted type exists.
            if (model == null)
                return;

            switch (model.Type)
            {
                case LampModel.RightRed:
                case LampModel.LeftRed:
                case LampModel.RightFlashingRed:
                case LampModel.LeftFlashingRed:
                case LampModel.SingleFlashingRed:
                    Color = AspectColor.Red;
                    break;
                case LampModel.RightYellow:
                case LampModel.NcaYellow:
                case LampModel.NcfYellow:
                case LampModel.LeftYellow:
                    Color = AspectColor.Yellow;
                    break;
                case LampModel.RightGreen:
                case LampModel.NcaGreen:
                case LampModel.LeftGreen:
                case LampModel.NcfGreen:
                    Color = AspectColor.Green;
                    break;
                // Flashing white lamps are shown as Off, the same as an empty slot or any unlisted
                // type.
                case LampModel.RightFlashingWhite:
                case LampModel.LeftFlashingWhite:
                case LampModel.SingleFlashingWhite:
                case LampModel.Empty:
                    Color = AspectColor.Off;
                    break;
                default:
                    Color = AspectColor.Off;
                    break;
            }

            Defect = model.Status != LampStatus.Ok;
        }
        public AspectColor Color { get; set; }

        public bool Defect { get; set; }
    }

    public class LanternViewModel : ReactiveObject, IUserControlViewModel
    {
        public ObservableCollection<LampViewModel> Lamps { get; set; }
        public int Height { get; set; } = 64;

        public LanternViewModel(IEnumerable<CarteTeteLampInfoObject> lamps)
        {
            Lamps = new ObservableCollection<LampViewModel>(
                lamps.Select(t => new LampViewModel(t)));

            // Each lamp takes 21 units, plus one extra; three lamps give 3 * 21 + 1 = 64, the same
            // as the initializer default.
            Height = Lamps.Count * 21 + 1;
        }
    }

    public class DadLanternViewModel : ReactiveObject, IUserControlViewModel
    {
        public LampViewModel Red { get; set; }
        public LampViewModel LeftYellow { get; set; }
        public LampViewModel RightYellow { get; set; }

        public DadLanternViewModel(IEnumerable<CarteTeteLampInfoObject> lamps)
        {
            // Only the LeftRed lamp feeds Red. The first match of each type wins, and absent types
            // yield a LampViewModel with default values.
            Red = new LampViewModel(lamps.FirstOrDefault(t => t.Type == LampModel.LeftRed));
            LeftYellow = new LampViewModel(lamps.FirstOrDefault(t => t.Type == LampModel.LeftYellow));
            RightYellow = new LampViewModel(lamps.FirstOrDefault(t => t.Type == LampModel.RightYellow));

        }
    }

}
