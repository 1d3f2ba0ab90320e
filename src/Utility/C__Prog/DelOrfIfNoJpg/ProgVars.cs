/*
 * Holds the program's user-facing English message texts as static fields for other classes to
 * read. Each one is static and not readonly, so any code can reassign it at runtime.
 */
using System.Windows;
using System.Windows.Markup;

namespace DelOrfIfNoJpg {
    internal class ProgVars {


        #region TEXTS

        // DIR drop
        internal static string sTxt_DropInitialStringA = "Drop directroy to scan  [";
        internal static string sTxt_DropInitialStringB = "]  without corresponding JPG";
        internal static string sTxt_DropNotADir = "Not a directory, ignoring: ";
        internal static string sTxt_DropNoDir = "Please drop an existing directory for the raw-jpg scan.";
        internal static string sTxt_DropMultDir = "Please drop only ONE directory at a time.";
        internal static string sTxt_NoDir4Scan = "No directory defined, therefore a scan is not possible :-)";
        internal static string sDlg_TitleSelDir = "Select a directory to scan for raws without their jpg-twins";
        //Extentions  check
        internal static string sErr_NewExt_Len0 = "Missing the extention to add";
        internal static string sErr_NewExt_Len0b = "After removing wildcards (*.?) the resulting extention is empty";
        internal static string sErr_NewExt_AlreadKnown = "This extention is already in the list.";
        internal static string sErr_Ext_NoOneActive = "Please set at least one extention active";
        internal static string sInfo_NewExt_RmWildcards = "The wildcards *.? where removed from your input";
        /// <summary>
        /// Result texts shown after a scan; sInfo_ExtWithoutJpg starts with a space so it can
        /// directly follow another word.
        /// </summary>
        internal static string sInfo_NoOrfsWithoutJpgFound = "No raw-files without their jpg-twins found";
        internal static string sInfo_AllOrfsHaveAJpg = "All found raws have a corresponding jpg";
        internal static string sInfo_ExtWithoutJpg = " without corresponding jpg";
        #endregion TEXTS



   
    }   //ProgVars
   
}   // namespace
