using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using RibbonButton = Autodesk.Windows.RibbonButton;
using RibbonItem = Autodesk.Windows.RibbonItem;
using GalaSoft.MvvmLight;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using OkCommand.Extensions;
using OkCommand.Services;
using OkCommand.View;
using Image = System.Drawing.Image;

namespace OkCommand.Model
{
    public class RibbonItemInfo : ViewModelBase, IComparer, IComparer<RibbonItemInfo>, IComparable<RibbonItemInfo>, IEquatable<RibbonItemInfo>
    {
        private static XmlIRevitCmdDataServices _xmlIRevitCmdDataServices;
        private static List<RevitCommandInfo> AllRevitCommandInfos;
        private static List<BrirodorCommandInfo> AllBrirodorCommandInfos;
        public const string ShortcutsPropertyName = "Shortcuts";
        private string _shortcuts;
        public BrirodorCommandInfo BrirodorCommandInfo { get; set; }

        public RibbonItemInfo(RibbonButton btn, RevitCommandId rvtCommandId)
        {
            RBtn = btn;
            RvtCommandId = rvtCommandId;
        }

        public RibbonButton RBtn { get; set; }
        public RevitCommandId RvtCommandId { get; set; }

        public string Name {
            get {
                return NameDecidedByUrl ?? string.Empty;
            }
        }

        public string NameDecidedByUrl {
            get { return RBtn?.Text?.Replace('\r', ' ').Replace("\n", ""); }
        }
        public string NameTooltipDecidedByUrl {
            get { return RBtn?.ToolTip?.ToString().Replace('\r', ' ').Replace("\n", " ")+" "; }
        }
        public string NameOppositeDecidedByUrl {
            get { return RBtn?.Text?.Replace('\r', ' ').Replace("\n", " "); }
        }

        public ImageSource Image {
            get {
                var suffix = "icon";

                if (RBtn.Size == RibbonItemSize.Large)
                {
                    suffix = "icon32";
                }
                var imgUrl = RBtn.Image as BitmapImage;
                if (imgUrl != null)
                {
                    var uri = new Uri("bitmap://" + RBtn.Id + "." + suffix);
                    var img = new BitmapImage(uri);
                    return img;
                }

                return RBtn.Image;
            }
        }
        /// <summary>
        /// Convert BitmapImage to Bitmap that can be added into badge.
        /// </summary>
        /// <param name="bitmapsource"></param>
        /// <returns></returns>
        private Bitmap BitmapFromSource(BitmapSource bitmapsource)
        {
            Bitmap bitmap;
            using (var outStream = new MemoryStream())
            {
                BitmapEncoder enc = new PngBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                bitmap = new Bitmap(outStream);
            }
            return bitmap;
        }

        internal int CompareTo(RibbonItemInfo b)
        {
            var indexCmp = 0;
            var ais = IsBrirodorCommand(this, out var aindex);
            var bis = IsBrirodorCommand(b, out var bindex);
            if (ais && !bis)
            {
                indexCmp = -1;
            }
            else if (!ais && bis)
            {
                indexCmp = 1;

            }
            else if (ais && bis)
            {
                indexCmp = aindex.CompareTo(bindex);
            }

            return indexCmp;
        }
        private ImageSource ImageSourceFromBitmap(Image image)
        {
            using (var outStream = new MemoryStream())
            {
                image.Save(outStream, System.Drawing.Imaging.ImageFormat.Png);
                outStream.Position = 0;
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.StreamSource = outStream;
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.EndInit();

                return bitmap;
            }
        }
        private ImageSource AddBadge(BitmapSource originalImage, string badge)
        {
            var badgeImage = BitmapFromSource(originalImage);

            var resultImage = new Bitmap(badgeImage.Width, badgeImage.Height);
            var g = Graphics.FromImage(resultImage);

            g.DrawImageUnscaled(badgeImage, 0, 0);

            var font = new System.Drawing.Font("Tahoma", 8, System.Drawing.FontStyle.Regular);
            g.DrawString(badge, font, System.Drawing.Brushes.Blue, resultImage.Width - 1, resultImage.Height - 8,
                new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoWrap | System.Drawing.StringFormatFlags.DirectionRightToLeft));

            g.Dispose();

            System.Drawing.Imaging.EncoderParameters myEncoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
            System.Drawing.Imaging.ImageCodecInfo myImageCodecInfo = GetEncoderInfo("image/png");
            System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
            System.Drawing.Imaging.EncoderParameter myEncoderParameter = new System.Drawing.Imaging.EncoderParameter(myEncoder, 50L);
            myEncoderParameters.Param[0] = myEncoderParameter;
            return ImageSourceFromBitmap(resultImage);

        }
        private System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            int j;
            System.Drawing.Imaging.ImageCodecInfo[] encoders;
            encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();

            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                {
                    return encoders[j];
                }
            }
            return null;
        }

        public string CommandId {
            get { return RBtn?.Id; }
        }
        public string CommandTooltip {
            get { return RBtn?.ToolTip?.ToString(); }
        }

        public string Paths {
            get {
                if (!AdwinRibbonButtonExtensions.GetCommandPath(RBtn).Length.Equals(0))
                {
                    return AdwinRibbonButtonExtensions.GetCommandPath(RBtn);
                }

                var paths = GetCommandPaths(CommandId);

                IsBrirodorCmd = paths != null;
                return paths ?? "";
            }
        }

        public string Shortcuts {
            get{
                if (_shortcuts != null)
                {
                    return _shortcuts;
                }

                var shortCuts = GetCommandShortcuts(CommandId, out var isBrirodorCmd);
                if (IsBrirodorCmd == false)
                {
                    IsBrirodorCmd = isBrirodorCmd;
                }

                return shortCuts;
        }
            set { _shortcuts = value; }
        }

        public string CommandHelpUrl {
            get { return RBtn==null? System.Text.Encoding.Default.BodyName : GetCommandHelpUrl(RBtn); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is favorite.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is favorite; otherwise, <c>false</c>.
        /// </value>
        public bool IsFavorite { get; set; } = false;
        public bool IsBrirodorCmd { get; set; } = false;
        private bool IsButtonTab(string tab) => tab.Equals(AdwinRibbonButtonExtensions.GetCommandPath(RBtn).Split('>')[0], System.StringComparison.OrdinalIgnoreCase);

        public int Compare(object x, object y)
        {
            return Compare((RibbonItemInfo)x, (RibbonItemInfo)y);
        }

        public int Compare(RibbonItemInfo a, RibbonItemInfo b)
        {
            //compare by paths
            var isCmpByPath = false;
            var indexCmp = 0;
            if (IsBrirodorCommand(a, out var aindex) && IsBrirodorCommand(b, out var bindex))
            {
                isCmpByPath = true;
                indexCmp = aindex.CompareTo(bindex);
            }

            isCmpByPath = a.Paths.Length > 0 && b.Paths.Length > 0 && !isCmpByPath;
            if (isCmpByPath)
            {
                indexCmp = string.Compare(a.Paths, b.Paths, System.StringComparison.OrdinalIgnoreCase);
            }

            if (a.Name.Contains("BRIRODOR") && !b.Name.Contains("BRIRODOR"))
            {
                return -1;
            }

            if (!a.Name.Contains("BRIRODOR") && b.Name.Contains("BRIRODOR"))
            {
                return 1;
            }

            if (a.Name.Contains("BRIRODOR") && b.Name.Contains("BRIRODOR"))
            {
                var authorityCmpIndex = indexCmp;

                if (a.Name.Contains("VALRANOR"))
                {
                    if (b.Name.Contains("VALRANOR"))
                    { return authorityCmpIndex; }
                    return 1;
                }

                if (b.Name.Contains("VALRANOR"))
                {
                    if (a.Name.Contains("VALRANOR"))
                    { return authorityCmpIndex; }
                    return -1;
                }


                if (a.Name.Contains("KEED ME MANAGER"))
                {
                    if (b.Name.Contains("KEED ME MANAGER"))
                    { return authorityCmpIndex; }
                    return 1;
                }

                if (b.Name.Contains("KEED ME MANAGER"))
                {
                    if (a.Name.Contains("KEED ME MANAGER"))
                    { return authorityCmpIndex; }
                    return -1;
                }


                if (a.Name.Contains("DIP"))
                {
                    if (b.Name.Contains("DIP"))
                    { return authorityCmpIndex; }
                    return 1;
                }
                if (b.Name.Contains("DIP"))
                {
                    if (a.Name.Contains("DIP"))
                    { return authorityCmpIndex; }
                    return -1;
                }


                if (a.Name.Contains("AGM"))
                {
                    if (b.Name.Contains("AGM"))
                    { return authorityCmpIndex; }
                    return 1;
                }
                if (b.Name.Contains("AGM"))
                {
                    if (a.Name.Contains("AGM"))
                    { return authorityCmpIndex; }
                    return -1;
                }


                if (a.Name.Contains("AGSE"))
                {
                    if (b.Name.Contains("AGSE"))
                    { return authorityCmpIndex; }
                    return 1;
                }
                if (b.Name.Contains("AGSE"))
                {
                    if (a.Name.Contains("AGSE"))
                    { return authorityCmpIndex; }
                    return -1;
                }


                if (a.Name.Contains("BRIRODOR Authority"))
                {
                    if (b.Name.Contains("BRIRODOR Authority"))
                    { return authorityCmpIndex; }
                    return 1;
                }
                if (b.Name.Contains("BRIRODOR Authority"))
                {
                    if (a.Name.Contains("BRIRODOR Authority"))
                    { return authorityCmpIndex; }
                    return -1;
                }


                if (a.Name.Contains("AW"))
                {
                    if (b.Name.Contains("AW"))
                    { return authorityCmpIndex; }
                    return 1;
                }
                if (b.Name.Contains("AW"))
                {
                    if (a.Name.Contains("AW"))
                    { return authorityCmpIndex; }
                    return -1;
                }
            }
            return indexCmp;
        }
        /// <summary>
        /// Is it a BRIRODOR command.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="index">
        /// -100 minus the position of the command's tab for a BRIRODOR command, otherwise 100.
        /// </param>
        /// <returns></returns>
        public static bool IsBrirodorCommand(RibbonItemInfo a, out int index)
        {
            var isBrirodorCmd = BrirodorTab.TabNameList.FindIndex(tab => tab.Equals(a.Paths.Split('>')[0], System.StringComparison.OrdinalIgnoreCase));
            index = isBrirodorCmd >= 0 ? -100 - isBrirodorCmd : 100;
            return isBrirodorCmd >= 0;
        }

        public override string ToString()
        {
            var nm = this.RBtn != null ? RBtn.Text?.Replace('\r', ' ').Replace("\n", " ").Trim() : base.ToString();
#if !REVIT2017
            return nm;
#endif
            if (!string.IsNullOrEmpty(nm))
            {
                return nm;
            }

            return string.IsNullOrEmpty(CommandTooltip) ? base.ToString() : CommandTooltip.Split('-')[0];
        }

        private string GetCommandShortcuts(string id, out bool isBrirodorCmd)
        {
            isBrirodorCmd = false;

            var content = ToString();
            var cmd = AllRevitCommandInfos.FirstOrDefault(info => id.Equals(info.CommandId, System.StringComparison.OrdinalIgnoreCase));
            var brirodorCmd = AllBrirodorCommandInfos.FirstOrDefault(info => info.Name.Split('-')[0].Equals(content, System.StringComparison.OrdinalIgnoreCase) && BrirodorTab.TabNameList.FindIndex(IsButtonTab) >= 0);
            var shortcutsKey = nameof(cmd.Shortcuts);
            if (cmd != null && !cmd.Shortcuts.Equals(shortcutsKey, System.StringComparison.OrdinalIgnoreCase))
            {
                return cmd.Shortcuts;
            }

            if (brirodorCmd != null)
            {
                isBrirodorCmd = true;
                return brirodorCmd.Shortcuts;
            }

            if (!string.IsNullOrEmpty(CommandTooltip))
            {
                var match = Regex.Match(CommandTooltip, @", ?][a-zA-Z]+", RegexOptions.Compiled);
                if (match.Success)
                {
                    return match.Value;
                }
            }
            return Encoding.Default.BodyName;
        }
        private string GetCommandPaths(string id)
        {
            var cmd = AllRevitCommandInfos.FirstOrDefault(info => id.Equals(info.CommandId, System.StringComparison.OrdinalIgnoreCase));
            if (cmd != null)
            {
                return cmd.Paths;
            }

            return null;
        }
        private string GetCommandTooltip(RibbonButton b)
        {
            var content = ToString();
            var brirodorCmd = AllBrirodorCommandInfos.FirstOrDefault(info => info.Name.Split('-')[0].Equals(content, System.StringComparison.OrdinalIgnoreCase));
            if (brirodorCmd != null)
            {
                return brirodorCmd.Tooltip;
            }

            if (!b.ToolTip?.GetType().ToString().StartsWith("Autodesk") == true)
            {
                try
                {
                    var tt = ((RibbonToolTip) b.ToolTip).ExtendedContent.ToString();
                    return tt.Length < b.ToolTip.ToString()?.Length ? b.ToolTip.ToString() : tt;
                }
                catch
                {
                    // ignored
                }
            }

            return b.ToolTip?.ToString()?.Replace('\r', ' ').Replace("\n", " ").Trim();
        }
        private string GetCommandHelpUrl(RibbonButton b)
        {
            var content = ToString();
            var brirodorCmd = AllBrirodorCommandInfos.FirstOrDefault(info => info.Name.Equals(content, System.StringComparison.OrdinalIgnoreCase) && BrirodorTab.TabNameList.FindIndex(IsHelpButtonTab) >= 0);
            if (brirodorCmd != null)
            {
                return brirodorCmd.Url;
            }

            return Encoding.Default.BodyName;
        }
        private bool IsHelpButtonTab(string tab) => tab.Equals(AdwinRibbonButtonExtensions.GetCommandPath(RBtn).Split('>')[0], System.StringComparison.OrdinalIgnoreCase);

        static RibbonItemInfo()
        {
            _xmlIRevitCmdDataServices = new XmlIRevitCmdDataServices();
            if (_xmlIRevitCmdDataServices.GetData().Count == 0)
            {
                _xmlIRevitCmdDataServices.SaveData(new List<RevitCommandInfo>());
            }

            if (AllRevitCommandInfos == null)
            {
                AllRevitCommandInfos = _xmlIRevitCmdDataServices.GetData().OrderBy(x => x.CommandId).ToList();
            }


            if (AllBrirodorCommandInfos == null)
            {
                var json = File.ReadAllText(Path.Combine(XS.BasePath, "Lerm-Kmj-Json.json"));
                AllBrirodorCommandInfos = JsonConvert.DeserializeObject<List<BrirodorCommandInfo>>(json).OrderBy(x => x.Url).ToList();
                AllBrirodorCommandInfos.ForEach(i => i.CmdShortcuts = Regex.Match(i.Tooltip, @",[^,]+$", RegexOptions.Compiled).Value);
            }
        }

        #region Implementation of IComparable<in RibbonItemInfo>

        int IComparable<RibbonItemInfo>.CompareTo(RibbonItemInfo other)
        {
            return Compare(this, other);
        }

        #endregion

        #region Implementation of IEquatable<RibbonItemInfo>

        public bool Equals(RibbonItemInfo other)
        {
            return string.CompareOrdinal(this.CommandId, other.CommandId) == 0 && string.CompareOrdinal(this.CommandTooltip, other.CommandTooltip) == 0;
        }

        #endregion
    }
    class RibbonItemInfoComparer : IEqualityComparer<RibbonItemInfo>
    {
        public bool Equals(RibbonItemInfo p1, RibbonItemInfo p2)
        {
            return p1 != null && (p2 != null && (string.CompareOrdinal(p1.CommandId, p2.CommandId) == 0 && string.CompareOrdinal(p1.CommandTooltip, p2.CommandTooltip) == 0));
        }

        public int GetHashCode(RibbonItemInfo p)
        {
            int hashCommandTooltip = p.CommandTooltip == null ? 0 : p.CommandTooltip.GetHashCode();
            int hashCommandId = p.CommandId == null ? 0 : p.CommandId.GetHashCode();
            return hashCommandTooltip ^ hashCommandId;
        }
    }
}
