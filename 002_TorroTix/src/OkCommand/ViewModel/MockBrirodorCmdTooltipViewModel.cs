/*
 * Tooltip view model that copies one mock command info into five display strings, reformatting the
 * shortcut, long tooltip and image name on the way.
 */
using OkCommand.Model;
using System.Runtime.CompilerServices;

namespace OkCommand.ViewModel {
    public class MockBrirodorCmdTooltipViewModel : GalaSoft.MvvmLight.ViewModelBase {

       [MethodImpl(MethodImplOptions.NoInlining)]
       public MockBrirodorCmdTooltipViewModel() {
            var up = BrirodorCommandInfo.MockInfo();

            this.BrirodorCmdName = up.BrirodorCmdName;

            // No space is added after the colon, so a shortcut "WA" becomes "Raccourci :WA".
            this.BrirodorCmdShortcut = "Raccourci :" + up.BrirodorCmdShortcut;

            this.BrirodorCmdShortTooltip = up.BrirodorCmdShortTooltip;

            // Equal short and long texts blank the long one, so the same text is not shown twice.
            if (up.BrirodorCmdShortTooltip == up.BrirodorCmdLongTooltip)
                this.BrirodorCmdLongTooltip = "";
            else
                this.BrirodorCmdLongTooltip = up.BrirodorCmdLongTooltip;

            // Only an empty name yields no image; "Wall" becomes ".../Resources/Images/Wall.png"
            // in the NorviRen assembly.
            if (up.BrirodorCmdTipImage == "") this.BrirodorCmdTipImage = null;
            else this.BrirodorCmdTipImage =  
                        "pack://application:,,,/NorviRen;component/Resources/Images/"+ 
                         up.BrirodorCmdTipImage+".png" ;
        }


        /// <summary>
        /// Auto-properties raise no PropertyChanged, so only values set in the constructor reach
        /// bindings.
        /// </summary>
        public string BrirodorCmdName { get; set; }
        public string BrirodorCmdShortcut { get; set; }
        public string BrirodorCmdShortTooltip { get; set; }
        public string BrirodorCmdLongTooltip { get; set; }
        public string BrirodorCmdTipImage { get; set; }
    }
}
