/*
 * Finds files of the configured extensions that have no .jpg with the same base name in their
 * folder, then lets the user delete them through the shell or rename them with a .del suffix. A
 * folder arrives by drag-and-drop or by the save-dialog trick in Click_SelDir. Scan then resets
 * the counters and processes that folder, and also every subfolder depth-first when the tree
 * checkbox is set. Each folder's jpg base names go into a lookup table, and each unmatched file of
 * an active extension is printed and queued in m_asOrfs4Del, which DelRenOrfs later consumes and
 * empties. The configuration panel edits m_oExtentions against a cloned snapshot: Abort restores
 * the snapshot and Save writes the list to application settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Controls;
using xt.utl;

namespace DelOrfIfNoJpg {
   public partial class MainWindow {
      /// <summary>
      /// Folder chosen by drop or dialog; null means none is chosen, which disables Rescan and
      /// makes Scan stop with a message.
      /// </summary>
      private string               m_sDir;
      private int                  m_nDirsFound;
      private int                  m_nJpgFound;
      /// <summary>
      /// Progress thresholds: once the directory or jpg count reaches one of these, the wait text
      /// is refreshed and both limits are raised.
      /// </summary>
      private int                  m_nShowDirsFound;
      private int                  m_nShowJpgFound;
      /// <summary>
      /// Set as soon as a scan finds any file without a jpg partner; it alone decides whether the
      /// delete and rename buttons are enabled.
      /// </summary>
      private bool                 m_bFoundFiles4Del;
      /// <summary>
      /// True once the "Scanning:" header of the current folder is printed, so orphan lists get one
      /// header per folder and silent folders print nothing.
      /// </summary>
      private bool                 m_bActScanDirShown;
      private MsgOut               m_oMsg;
      private UiListExtention      m_oUiListExtention;
      private Extentions           m_oExtentions;
      /// <summary>
      /// Snapshot taken when the config panel opens, so Abort can put the previous extension list
      /// back.
      /// </summary>
      private Extentions           m_oExtentionsSave;

      /// <summary>
      /// Action codes matched against the Tag text of the buttons in BtnAction.
      /// </summary>
      private const int DEF_ActionClear       = 10;
      private const int DEF_ActionScan        = 11;
      private const int DEF_ActionDelOrfs     = 12;
      private const int DEF_ActionRenOrfs     = 13;
      private const int DEF_ActionConfigSave  = 20;
      private const int DEF_ActionConfigAbort = 21;
      private const int DEF_ActionAddNewExt   = 22;
      /// <summary>
      /// Used when the stored setting is null or empty.
      /// </summary>
      private const string DEF_Ext = "orf,1,xmp,0";

      private List<string>                  m_asDropedFiles = new List<string>();
      /// <summary>
      /// Full paths of files without a matching jpg, filled by the scan and consumed by DelRenOrfs.
      /// </summary>
      private List<string>                  m_asOrfs4Del    = new List<string>();

      private int m_nWinSizeX;
      private int m_nWinSizeY;

      public MainWindow() {
         this.InitializeComponent();
         this.m_oMsg = new MsgOut(this.MyMsgOut);
         // The extension list must exist before Clear, because Clear builds its start message from
         // the active extensions and resets their counters.
         this.InitExtentions(Properties.Settings.Default.Extentions);
         this.Clear();
      }

      private void InitExtentions(string sInit) {
         if (sInit == null || sInit.Length <= 0) {
            sInit = DEF_Ext;
         }
         this.m_oExtentions    = new Extentions(sInit);
         this.m_oUiListExtention = new UiListExtention(this, this.ListExtentions, this.m_oExtentions);
      }

       /// <summary>
       /// Characters stripped from a newly typed extension, so input like "*.cr2" becomes "cr2".
       /// </summary>
       private static string[]        DEF_WildC = new string[] {"*", ".", "?", ",", "|"};

      private void Click_Exit(object sender, RoutedEventArgs e) {
         Application.Current.Shutdown();
      }

      private void ResizeWindow(object sender, SizeChangedEventArgs e) {
         // Adding 0.5 before the cast rounds to the nearest pixel, e.g. a width of 800.6 gives
         // 801; unchanged rounded sizes return early.
         var    nNewSizeX = (int)(e.NewSize.Width + 0.5);
         var    nNewSizeY = (int)(e.NewSize.Height + 0.5);
         if (this.m_nWinSizeX == nNewSizeX && this.m_nWinSizeY == nNewSizeY) {
            return;
         }
         this.m_nWinSizeX = nNewSizeX;
         this.m_nWinSizeY = nNewSizeY;
         if (this.m_nWinSizeX <= 0 || this.m_nWinSizeY <= 0) {
            return;
         }
         // Leaves a 36-pixel margin, so a window 800 wide gives a scroll view 764 wide.
         this.MyScrollView.Width = this.m_nWinSizeX - 36;
      }

      private void Hide_InfoDlgs(object sender, MouseButtonEventArgs e) {
         this.Hide_InfoDlgs();
      }
      private void Hide_InfoDlgs(object sender, TouchEventArgs e) {
         this.Hide_InfoDlgs();
      }
      /// <summary>
      /// Shared by the click, touch and menu handlers; it closes the info box, the event-blocking
      /// overlay and the help page, whichever are open.
      /// </summary>
      private void Hide_InfoDlgs(object sender = null, RoutedEventArgs e = null) {
         if (this.DlgInfoBox.Visibility == Visibility.Visible) {
            this.DlgInfoBox.Visibility = Visibility.Hidden;
         }
         if (this.BlockEventsGrid.Visibility == Visibility.Visible) {
            this.BlockEventsGrid.Visibility = Visibility.Hidden;
         }
         if (this.WebHelpPage.Visibility == Visibility.Visible) {
            this.WebHelpPage.Visibility = Visibility.Hidden;
         }
      }
      private void MnuFocus(object sender, RoutedEventArgs e) {
         this.Hide_InfoDlgs();
      }

      internal void ShowInfo(string sMsg, int nWaitMSec = 3000) {
         this.ShowInfoAsync(sMsg, nWaitMSec);
      }
      /// <summary>
      /// A positive wait shows the box without an OK button and hides it after the delay. Zero or
      /// less shows the OK button and leaves the box until Hide_InfoDlgs runs. In both cases the
      /// blocking grid covers the rest of the window.
      /// </summary>
      internal async Task ShowInfoAsync(string sMsg, int nWaitMSec) {
         if (sMsg == null || sMsg.Length <= 0) {
            return;
         }
         this.DlgInfoTxt.Text = sMsg;
         if (nWaitMSec > 0) {
            this.DlgInfoBtnOk.Visibility = Visibility.Hidden;
         } else {
            this.DlgInfoBtnOk.Visibility = Visibility.Visible;
            this.BlockEventsGrid.Visibility = Visibility.Visible;
         }

         if (this.BlockEventsGrid.Visibility != Visibility.Visible) {
            this.BlockEventsGrid.Visibility = Visibility.Visible;
         }
         if (this.DlgInfoBox.Visibility != Visibility.Visible) {
            this.DlgInfoBox.Visibility = Visibility.Visible;
         }
         if (nWaitMSec > 0) {
            await XtUtl.Sleep(nWaitMSec);
            this.Hide_InfoDlgs();
         }
      }

      private async Task ShowPleaseWait() {
         await this.ShowPleaseWaitMoreInfoAsync();
      }

      private void HidePleaseWait() {
         this.myWaitWindow.Visibility = Visibility.Hidden;
      }

      /// <summary>
      /// A null or empty argument hides the extra info line; the wait window itself is shown either
      /// way.
      /// </summary>
      public async Task ShowPleaseWaitMoreInfoAsync(string s = null) {
         if (s == null || s.Length <= 0) {
            if (WaitWinInfoTxt.Visibility == Visibility.Visible) {
               WaitWinInfoTxt.Visibility = Visibility.Hidden;
            }
         } else {
            WaitWinInfoTxt.Text = s;
            if (WaitWinInfoTxt.Visibility != Visibility.Visible) {
               WaitWinInfoTxt.Visibility = Visibility.Visible;
            }
         }
         if (this.myWaitWindow.Visibility != Visibility.Visible) {
            this.myWaitWindow.Visibility = Visibility.Visible;
         }
         // Gives a 10 ms awaited pause before returning.
         await XtUtl.Sleep(10);
      }

      private void DropFiles(object sender, DragEventArgs e) {
         // Any earlier folder and dropped list are discarded first, so every drop starts fresh.
         this.Clear(2);
         this.Hide_InfoDlgs();
         e.Handled = true;
         if (!e.Data.GetDataPresent(DataFormats.FileDrop)) {
            return;
         }
         string[] asFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

         if (asFiles != null) {
            // Only directories are collected; each dropped plain file is reported by path.
            foreach (var sFile in asFiles) {
               if (Directory.Exists(sFile)) {
                  this.m_asDropedFiles.Add(sFile);
               } else {
                  this.m_oMsg.Println(ProgVars.sTxt_DropNotADir + sFile);
               }
            }
         }
         this.DropEnd();
      }

      /// <summary>
      /// Goes on only when exactly one directory was dropped; none or several just print a message
      /// and leave m_sDir null.
      /// </summary>
      private void DropEnd() {
         if (this.m_asDropedFiles.Count == 0) {
            this.m_oMsg.Println(ProgVars.sTxt_DropNoDir);
            return;
         }
         if (this.m_asDropedFiles.Count > 1) {
            this.m_oMsg.Println(ProgVars.sTxt_DropMultDir);
            return;
         }
         this.m_sDir           = this.m_asDropedFiles[0];
         this.TxtDir.Text = this.m_sDir;
         this.m_oMsg.Init("");
         this.Scan();
      }

      private void Click_SelDir(object sender, RoutedEventArgs e) {
         this.Hide_InfoDlgs();
         // The save dialog is used as a folder picker. The user opens a folder and accepts the
         // preset name "select". The dialog then returns a path like
         // C:\Pics\select.this.directory, and the replacements below reduce it to C:\Pics.
         var sInitialDir = this.m_sDir == null? "" : this.m_sDir;
         var oFD         = new SaveFileDialog();
         oFD.InitialDirectory =  sInitialDir;
         oFD.Title            =  ProgVars.sDlg_TitleSelDir;
         oFD.Filter           =  "Directory|*.this.directory";
         oFD.FileName         =  "select";
         var bRes             = oFD.ShowDialog();
         if (bRes == true) {
            var sFile = oFD.FileName;
            sFile = sFile.Replace(@"\select.this.directory", "");
            // Handles a typed name other than "select" by cutting only the suffix; the result must
            // still exist as a directory or the dialog result is ignored.
            sFile = sFile.Replace(@".this.directory", "");
            if (!Directory.Exists(sFile)) {
               return;
            }
            this.Clear(2);
            this.m_sDir           = sFile;
            this.TxtDir.Text = this.m_sDir;
            this.Scan();
         }
      }

      private void Click_Rescan(object sender, RoutedEventArgs e) {
         this.Hide_InfoDlgs();
         this.Scan();
      }

      private      void Click_Help(object sender, RoutedEventArgs e) {
         var bDe = (sender == this.Help_de);
         this.Hide_InfoDlgs();
         this.ShowHelp(bDe: bDe);
      }

      private void BtnAction(object sender, RoutedEventArgs e) {
         this.Hide_InfoDlgs();
         // Each action button carries its DEF_Action code as text in Tag; codes not listed here do
         // nothing.
         switch (XtUtl.Atoi((string)((Button) sender).Tag)) {
            case DEF_ActionClear:
               this.Clear(2);
               break;
            case DEF_ActionScan:
               this.Scan();
               break;
            case DEF_ActionDelOrfs:
               this.DelRenOrfs(bDel:true);
               break;
            case DEF_ActionRenOrfs:
               this.DelRenOrfs(bDel:false);
               break;
            case DEF_ActionConfigSave:
               this.SaveConfig();
               break;
            case DEF_ActionConfigAbort:
               this.DlgConfigAbort();
               break;
            case DEF_ActionAddNewExt:
               this.DlgConfigAddExt();
               break;
         }
      }

      private void SetBtnStatus() {
         if (!this.m_bFoundFiles4Del) {
            this.BtnDel.IsEnabled =  false;
            this.BtnRen.IsEnabled = false;
         } else {
            this.BtnDel.IsEnabled =  true;
            this.BtnRen.IsEnabled = true;
         }

         // Rescan needs only a chosen folder, not results from an earlier scan.
         this.BtnRescan.IsEnabled = (this.m_sDir != null);
         this.MnuRescan.IsEnabled = (this.m_sDir != null);
      }

      private void ShowHelp(bool bDe) {
         try {
            // Help pages are embedded resources, and the German page is used when the Help_de menu
            // item was clicked.
            var sFile = "DelOrfIfNoJpg.html.Info.html";
            if (bDe) {
               sFile = "DelOrfIfNoJpg.html.Info_de.html";
            }

            Stream oHelpStream = Assembly.GetEntryAssembly().GetManifestResourceStream(sFile);
            this.WebHelpPage.NavigateToStream(oHelpStream);
         } catch {
            this.WebHelpPage.NavigateToString("Error by load internal-resource<br>Sorry help not availible.");
         }
         if (this.WebHelpPage.Visibility != Visibility.Visible) {
            this.WebHelpPage.Visibility = Visibility.Visible;
         }
         this.WebHelpPage.Focus();
      }
      private void HideHelp(object sender, KeyEventArgs e) {
         e.Handled = true;
         this.Hide_InfoDlgs();
      }
      private void HideHelp(object sender, MouseButtonEventArgs e) {
         e.Handled = true;
         this.Hide_InfoDlgs();
      }

      /// <summary>
      /// nSw 2 also forgets the folder, 1 keeps the folder but resets the drop list and start
      /// message, and 0 resets only the counters and the pending file list.
      /// </summary>
      private void Clear(int nSw = 2) {
         if (nSw > 0) {
            if (nSw > 1) {
               this.TxtDir.Text = "";
               this.m_sDir      = null;
            }
            this.m_asDropedFiles.Clear();
            this.m_oMsg.Init(ProgVars.sTxt_DropInitialStringA + this.m_oExtentions.StrActiveExtentions + ProgVars.sTxt_DropInitialStringB);
         }
         this.m_nDirsFound       = 0;
         this.m_nJpgFound        = 0;
         this.m_nShowDirsFound     = 0;
         this.m_nShowJpgFound      = 0;
         this.m_bFoundFiles4Del        = false;
         this.m_asOrfs4Del.Clear();
         this.SetBtnStatus();
         this.m_oExtentions.ClearCounters();
      }

      private async void Scan() {
         // Clear(0) keeps m_sDir, so a rescan reuses the folder but drops results, counters and
         // queued files from the last run.
         this.Clear(0);
         this.m_oMsg.Init("");
         if (this.m_sDir == null) {
            this.m_oMsg.Init(ProgVars.sTxt_NoDir4Scan);
            return;
         }
         // First progress update comes at the 5th directory or the 100th jpg.
         this.m_nShowDirsFound  = 5;
         this.m_nShowJpgFound = 100;
         this.m_oMsg.Println("Scanning: " + this.m_sDir);
         await this.ShowPleaseWait();
         // True here because the root's "Scanning:" line is already printed above, so its orphans
         // need no second header.
         this.m_bActScanDirShown = true;
         await this.ActionWithSingleDir(this.m_sDir);
         // The root folder is always processed first; subfolders are added only when the tree
         // option is checked.
         if (this.CbScanTree.IsChecked == true) {
            await this.ActionScanDirs(this.m_sDir);
         }
         this.HidePleaseWait();
         this.m_oMsg.Println("\n------------------------------------");
         if (this.m_nDirsFound > 1)
            this.m_oMsg.Println(RFormat(this.m_nDirsFound) + " directories scanned");
         this.m_oMsg.Println(RFormat(this.m_nJpgFound) + " jpgs");

         // Counts are summed over all processed folders by ActionWithSingleDir, and
         // nFoundWithoutJpg is listed only if at least one orphan was found.
         for (int i1 = 0; i1 < this.m_oExtentions.CountActive; i1++) {
            var oExt = this.m_oExtentions.GetActive(i1);
            this.m_oMsg.Println(RFormat(oExt.nFound) + " " + oExt.sExt);
         }
         if (this.m_bFoundFiles4Del) {
            this.m_oMsg.Println("             --------------");
            for (int i1 = 0; i1 < this.m_oExtentions.CountActive; i1++) {
               var oExt = this.m_oExtentions.GetActive(i1);
               this.m_oMsg.Println(RFormat(oExt.nFoundWithoutJpg) + " " + oExt.sExt + ProgVars.sInfo_ExtWithoutJpg);
            }
         } else {
            this.m_oMsg.Println(ProgVars.sInfo_AllOrfsHaveAJpg);
         }
         this.SetBtnStatus();
      }

      /// <summary>
      /// Depth-first recursion: each child folder is processed before its own children, and the
      /// header flag is reset so the child prints its path only if it has orphans.
      /// </summary>
      private async Task ActionScanDirs(string sRootDir) {
         string[] asDirs = Directory.GetDirectories(sRootDir);
         for (int i1 = 0; i1 < asDirs.Length; i1++) {
            this.m_bActScanDirShown = false;
            await this.ActionWithSingleDir(asDirs[i1]);
            await this.ActionScanDirs(asDirs[i1]);
         }
      }

      private async Task ActionWithSingleDir(string sDir) {
         var oHT = new Hashtable();

         // first scan all jpgs in this directory ...
         string[] asJpgs = Directory.GetFiles(sDir, "*.jpg");
         this.m_nDirsFound++;
         var nJpg = asJpgs.Count();
         this.m_nJpgFound += nJpg;

         // Example: with thresholds 5 and 100, the 5th directory triggers an update and raises
         // them to 10 and 200; 100 jpgs would trigger one just as well.
         if (this.m_nShowDirsFound <= this.m_nDirsFound || this.m_nShowJpgFound <= this.m_nJpgFound) {
            this.m_nShowDirsFound  += 5;
            this.m_nShowJpgFound += 100;
            await this.ShowPleaseWaitMoreInfoAsync("dirs: " + this.m_nDirsFound + " jpg: " + this.m_nJpgFound);
         }
         for (int i1 = 0; i1 < nJpg; i1++) {
            // Keys are lower-cased base names, so IMG_1.JPG matches img_1.orf regardless of case;
            // the value is only a placeholder.
            oHT.Add(this.GetFNameLcWithoutPathAndExt(asJpgs[i1]), "x");
         }

         // Now scan all extentions .. and collect all WITHOUT jpg
         for (int i1 = 0; i1 < this.m_oExtentions.CountActive; i1++) {
            var oExt = this.m_oExtentions.GetActive(i1);
            // A false result means the folder has no jpg at all; the loop stops, so later
            // extensions are neither counted nor reported for that folder.
            if (!this._ActionWithSingleDir(sDir, oHT, nJpg, oExt))
               break;
         }
      }

      private bool _ActionWithSingleDir(string sDir, Hashtable oHT, int nJpg, OneExtention oExt) {
         string[]      asFiles = Directory.GetFiles(sDir, "*." + oExt.sExt);
         int           i1;
         string        sBaseName;
         var           nFound = asFiles.Count();
         // Every file of the extension adds to the total, even in a folder that is then skipped
         // for lacking jpgs.
         oExt.nFound += nFound;
         // A folder without any jpg is never treated as having orphans; it only prints a warning
         // when it holds files of this extension.
         if (nJpg <= 0) {
            if (nFound > 0) {
               this.m_oMsg.Println("\n*** --------------------------------------------------");
               this.m_oMsg.Println("*** In directory: " + sDir);
               this.m_oMsg.Println("*** found: " + nFound + " " + oExt.sExt + "-files, but not a single jpg");
               this.m_oMsg.Println("*** For savety reason this directory will be ignored.");
               this.m_oMsg.Println("*** --------------------------------------------------\n");
            }
            return false;
         }
         for (i1 = 0; i1 < nFound; i1++) {
            sBaseName = this.GetFNameLcWithoutPathAndExt(asFiles[i1]);
            // No jpg with this base name in the same folder, so the file is reported and queued
            // for deletion or renaming.
            if (!oHT.ContainsKey(sBaseName)) {
               if (!this.m_bActScanDirShown) {
                  this.m_bActScanDirShown = true;
                  this.m_oMsg.Println("\nScanning: " + sDir);
               }
               oExt.nFoundWithoutJpg++;
               this.m_bFoundFiles4Del = true;
               this.m_oMsg.Println(" - " + this.GetFNameWithoutPath(asFiles[i1]) + " ---" + ProgVars.sInfo_ExtWithoutJpg);
               this.m_asOrfs4Del.Add(asFiles[i1]);
            }
         }
         return true;
      }

      /// <summary>
      /// Removes the folder and only the last extension, after lower-casing: C:\A\IMG.Tmp.ORF gives
      /// "img.tmp", and a name without a dot is returned whole.
      /// </summary>
      private string GetFNameLcWithoutPathAndExt(string s) {
         s = this.GetFNameWithoutPath(s).ToLower();
         var nPos = s.LastIndexOf(".");
         if (nPos < 0) {
            return s;
         }
         return s.Substring(0, nPos);
      }

      private string GetFNameWithoutPath(string s) {
         if (s == null) {
            return s;
         }

         // Only a backslash counts as a separator; with none the string comes back unchanged, and
         // null is passed through.
         var nPos = s.LastIndexOf(@"\");
         if (nPos >= 0) {
            s = s.Substring(nPos + 1);
         }
         return s;
      }

      /// <summary>
      /// Left-pads counts so the numbers line up roughly: 42 gives 8 spaces plus "42", and values
      /// of 100000 or more get no padding.
      /// </summary>
      private static string RFormat(int n) {
         if (n < 10) {
            return "          " + n;
         }
         if (n < 100) {
            return "        " + n;
         }
         if (n < 1000) {
            return "      " + n;
         }
         if (n < 10000) {
            return "   " + n;
         }
         if (n < 100000) {
            return "  " + n;
         }

         return "" + n;
      }
      
      private void DelRenOrfs(bool bDel) {
         this.m_oMsg.Init("");
         // With nothing queued, for example after a run that already processed the list, only an
         // info message appears.
         if (this.m_asOrfs4Del.Count <= 0) {
            this.m_oMsg.Init(ProgVars.sInfo_NoOrfsWithoutJpgFound);
            return;
         }
         foreach (var sFile in this.m_asOrfs4Del) {
            if (bDel) {
               this.m_oMsg.Println(" delete: " + sFile);
               this.deleteFile(sFile);
            } else {
               // Renaming keeps the full path and adds ".del", so C:\P\a.orf becomes
               // C:\P\a.orf.del.
               var sFileDel = sFile + ".del";
               this.m_oMsg.Println(" rename: " + sFile + " to: " + this.GetFNameWithoutPath(sFileDel));
               // File.Move throws when the target name already exists, which ends the loop before
               // the list is cleared.
               File.Move(sFile, sFileDel);
            }
         }
         // Emptied after processing, so a second click cannot act on the same paths; a new scan
         // refills it.
         this.m_asOrfs4Del.Clear();
      }


      /// <summary>
      /// Mirrors the Win32 SHFILEOPSTRUCT passed to SHFileOperation; field order and marshalling
      /// must match the native layout.
      /// </summary>
      [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
      public struct SHFILEOPSTRUCT {
         public IntPtr hwnd;
         [MarshalAs(UnmanagedType.U4)]
         public int wFunc;
         public string pFrom;
         public string pTo;
         public short fFlags;
         [MarshalAs(UnmanagedType.Bool)]
         public bool fAnyOperationsAborted;
         public IntPtr hNameMappings;
         public string lpszProgressTitle;
      }

      [DllImport("shell32.dll", CharSet=CharSet.Auto)]
      static extern int SHFileOperation(ref SHFILEOPSTRUCT FileOp);

      /// <summary>
      /// Win32 constants: FO_DELETE selects deletion, FOF_ALLOWUNDO sends files to the Recycle Bin,
      /// and FOF_NOCONFIRMATION suppresses the shell's prompt.
      /// </summary>
      const int FO_DELETE = 0x3;

      const int FOF_NOCONFIRMATION = 0x0010;
      const int FOF_ALLOWUNDO      = 0x0040;

      private void deleteFile(string sFile) {
         var shf = new SHFILEOPSTRUCT() {
            wFunc = FO_DELETE,
            pFrom = sFile + "\0\0",
            fFlags = FOF_ALLOWUNDO | FOF_NOCONFIRMATION
         };
         SHFileOperation(ref shf);
      }

      /// <summary>
      /// Works as a toggle: a second click closes the panel and drops the snapshot without
      /// restoring it.
      /// </summary>
      private void Click_Config(object sender, RoutedEventArgs e) {
         this.TextNewExtention.Text = "";
         if (this.DlgConfig.Visibility == Visibility.Visible) {
            this.m_oExtentionsSave           = null;
            this.DlgConfig.Visibility = Visibility.Hidden;
            return;
         }

         // The clone lets DlgConfigAbort undo any edits made while the panel is open.
         this.m_oExtentionsSave           = this.m_oExtentions.Clone();
         this.m_oUiListExtention.Update(1);
         this.DlgConfig.Visibility = Visibility.Visible;
      }

      private void SaveConfig() {
         // Saving is refused unless the list is valid, and the error names the case of no active
         // extension.
         if (!this.m_oExtentions.Valid()) {
            this.ShowInfo(ProgVars.sErr_Ext_NoOneActive);
            return;
         }
         // The active list is rebuilt before saving so scans use the new selection, and Clear(1)
         // refreshes the start message while keeping the chosen folder.
         this.m_oExtentions.BuildActiveList();
         Properties.Settings.Default.Extentions = this.m_oExtentions.GetSaveString();
         Properties.Settings.Default.Save();
         this.TextNewExtention.Text = "";
         this.m_oExtentionsSave           = null;
         this.Clear(1);
         if (this.DlgConfig.Visibility == Visibility.Visible) {
            this.DlgConfig.Visibility = Visibility.Hidden;
         }
      }

      private void DlgConfigAbort() {
         this.TextNewExtention.Text = "";
         // Restores the snapshot taken when the panel opened and rebinds the UI list to it.
         this.m_oExtentions                = this.m_oExtentionsSave;
         this.m_oExtentionsSave            = null;
         this.m_oUiListExtention.SetExtArray(this.m_oExtentions);
         if (this.DlgConfig.Visibility == Visibility.Visible) {
            this.DlgConfig.Visibility = Visibility.Hidden;
         }
      }

      /// <summary>
      /// Called from the extension list UI with the row index; bDelBtn picks removal over the click
      /// action, and both refresh the whole list.
      /// </summary>
      internal void  ClickOnExtention(int nInd, bool bDelBtn) {
         if (!bDelBtn) {
            this.m_oExtentions.ClickOnExtention(nInd);
            this.m_oUiListExtention.Update(-1);
         } else {
            this.m_oExtentions.Del(nInd);
            this.m_oUiListExtention.Update(-1);
         }
      }

      private void DlgConfigAddExt() {
         string sNewExt  = this.TextNewExtention.Text.Trim();
         bool   bFoundWc = false;
         if (sNewExt.Length <= 0) {
            this.ShowInfo(ProgVars.sErr_NewExt_Len0);
            return;
         }
         // Each wildcard or separator is removed in turn, e.g. " *.CR2" gives "CR2". Input made
         // only of such characters, like "*.*", ends up empty and is rejected below.
         for (int i1 = 0; i1 < DEF_WildC.Length;  i1++) {
            if (sNewExt.IndexOf(DEF_WildC[i1]) >= 0) {
               bFoundWc = true;
               sNewExt  = sNewExt.Replace(DEF_WildC[i1], "").Trim();
            }
         }
         if (sNewExt.Length <= 0) {
            this.ShowInfo(ProgVars.sErr_NewExt_Len0b);
            return;
         }
         int nInd  = this.m_oExtentions.GetByTxt(sNewExt);
         // A known extension is not added twice; its row is scrolled into view and marked instead.
         if (nInd >= 0) {
            this.ShowInfo(ProgVars.sErr_NewExt_AlreadKnown);
            this.m_oUiListExtention.BringIntoView(nInd);
            this.m_oUiListExtention.Update(nInd); // mark
            return;
         }
         nInd  = this.m_oExtentions.Add(new  OneExtention(sNewExt, true));
         this.m_oUiListExtention.Update(-1);
         this.m_oUiListExtention.BringIntoView(nInd);

         this.TextNewExtention.Text = "";
         // The user is told afterwards when characters were stripped, so the stored name may
         // differ from what was typed.
         if (bFoundWc) {
            this.ShowInfo(ProgVars.sInfo_NewExt_RmWildcards);
         }
      }

      internal void EvtMWheel(object sender, MouseWheelEventArgs e) {
         // Wheel-up gives a positive Delta, which lowers the offset and scrolls the extension list
         // toward its top.
         this.ExtentionScroll.ScrollToVerticalOffset(ExtentionScroll.VerticalOffset - e.Delta);
      }
   }
}
