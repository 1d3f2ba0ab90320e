/*
 * Builds and maintains one grid row of WPF controls per extension in an Extentions list and routes
 * each row's mouse events back to MainWindow. UiListExtention keeps its item list the same length
 * as the extension list. Update appends ExtUiListItem rows or removes trailing ones, then rewrites
 * every row's checkbox text, check state and background from the list by index. Each row's
 * controls carry the row's zero-based index in Tag, which GetFldInd reads to turn a clicked
 * control into an extension index. Removal depends on each item's four children being the last
 * ones added to the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using System.Runtime.InteropServices; // i.e. Marshal
//
using xt.utl;





namespace DelOrfIfNoJpg {
    /// <summary>
    /// holds all ui-list-extention-fields
    /// </summary>
    internal class UiListExtention {
        // members
        private Grid            m_oGrid;            // grdExtentions
        /// <summary>
        /// Children already in the grid before any row is added; Clear removes only what lies
        /// beyond this count.
        /// </summary>
        private int             m_nGridInitSize;    // grid child count befor we add
        private MainWindow      m_oParent;          // parent form ref, for event passthr
        private Extentions      m_oExtentions;      // ref to Extentions class
        private  List<ExtUiListItem> m_aoItems = new List<ExtUiListItem>();
 
        internal UiListExtention(MainWindow oParent,Grid oGrid,Extentions oExtentions) {
            m_oParent       = oParent;
            m_oGrid         = oGrid;
            m_nGridInitSize = oGrid.Children.Count;
            m_oExtentions   = oExtentions;
        }   //constructor
    
        internal void SetExtArray(Extentions oExtentions) {
            // Swaps the source list only; the rows change on the next Update.
            m_oExtentions = oExtentions;
        }   //SetExtArray
 
        internal void Clear() {
            if(m_aoItems.Count <= 0)
                return;
            m_aoItems.Clear();
            // Removes children from the end until the original count is left, so controls present
            // at construction stay.
            while(m_nGridInitSize < m_oGrid.Children.Count) // remove the UI elements one-by-one
                m_oGrid.Children.RemoveAt(m_oGrid.Children.Count - 1);
        } // Clear
 
        internal void Update(int nIndMark = -1) {
            // test member
            List<OneExtention> aoExtentions = m_oExtentions.GetList();
            if(aoExtentions == null)
                return;
            if(aoExtentions.Count <= 0) {
                Clear();
                return;
            }
                // test for add
            if(aoExtentions.Count > m_aoItems.Count) {
                // adjust grid rows
                while(m_oGrid.RowDefinitions.Count <= aoExtentions.Count) {
                    m_oGrid.RowDefinitions.Add(new RowDefinition()); // one grid row per lst-extention
                }
                // add UI elements
                for(int nInd = m_aoItems.Count; nInd < aoExtentions.Count; nInd++) { // 3 Ctrls in onrow (checkbox,label, button)
                    // create and init ListItem
                    m_aoItems.Add(new ExtUiListItem(this, m_oGrid,nInd+1));
                }   // for
            }
                // test for del
            if(aoExtentions.Count < m_aoItems.Count) {
                int nIndMax;
                // Always drops the last item: 5 items and 3 extensions remove items 4 and then 3.
                // RmFromGrid then takes the last four grid children, which are that item's
                // controls only while rows were added in order and nothing was added to the grid
                // after them.
                while(aoExtentions.Count < (nIndMax = m_aoItems.Count)) {
                    m_aoItems.RemoveAt(--nIndMax);
                    ExtUiListItem.RmFromGrid(m_oGrid);
                }
            }
            // set values
            for(int nInd = 0; nInd < aoExtentions.Count; nInd++) {
                // Rows are reused by position, so after a middle extension is deleted the
                // following entries move up into existing rows and only the tail row is removed.
                // nIndMark colours one row with the mark brush, and -1 marks none.
                m_aoItems[nInd].SetValues(aoExtentions[nInd], nInd == nIndMark);
            }
        } // Update
 
        /// <summary>
        /// Reached from the overlay's MouseDown; a valid index is forwarded with del false, and a
        /// failed lookup is ignored.
        /// </summary>
        internal void ClickOnItem(object sender, RoutedEventArgs e) {
            int nInd = GetFldInd(sender);
            if(nInd >= 0) // not -1 (error)
                m_oParent.ClickOnExtention(nInd,false);
        }   // ClickOnItem
  
        /// <summary>
        /// Wheel events from every row overlay are passed to MainWindow unchanged.
        /// </summary>
        internal void EvtMWheel(object sender, MouseWheelEventArgs e) {
            m_oParent.EvtMWheel(sender,e);
        }   // EvtMWheel
 
        internal void DelBtnClickOnItem(object sender, RoutedEventArgs e) {
            int nInd = GetFldInd(sender);
            if(nInd >= 0) // not -1 (error)
                m_oParent.ClickOnExtention(nInd,true); // del = true
            else
                m_oParent.ClickOnExtention(777,true); // illegal index
        }   // DelBtnClickOnItem
  
        internal void UiFieldEnter(object sender, MouseEventArgs e) {
            int nInd = GetFldInd(sender);
            if(nInd >= 0) { // not -1 (error)
                m_aoItems[nInd].HighlightFld(true);
            }  
        }   // UiFieldEnter
 
        internal void UiFieldLeaf(object sender, MouseEventArgs e) {
            int nInd = GetFldInd(sender);
            if(nInd >= 0) { // not -1 (error)
                // Leaving sets the background to white, so a mark set by Update is not restored
                // until the next Update.
                m_aoItems[nInd].HighlightFld(false);
            }  
        }   // UiFieldLeaf
 
        // helper
        private int GetFldInd(object sender) {
            int nRet = -1;
            try {
                // ListView derives from ListBox, so the row overlay is caught here; the delete
                // button is the other sender type. A missing or non-int Tag throws on the cast and
                // the catch leaves -1, as does any index outside the current items.
                if(sender is ListBox) {
                    nRet = (int)((ListBox)sender).Tag;
                    if(nRet < 0 || nRet >= m_aoItems.Count)
                        nRet = -1; // error
                } else if(sender is Button) {
                    nRet = (int)((Button)sender).Tag;
                    if(nRet < 0 || nRet >= m_aoItems.Count)
                        nRet = -1; // error
                }
            } catch {
            }
            return(nRet);
        }   // GetFldInd

        /// <summary>
        /// Indices outside the current rows are ignored.
        /// </summary>
        internal void BringIntoView(int n) {
            if(n >= 0 && n < m_aoItems.Count)
                m_aoItems[n].BringIntoView();
        }   //BringIntoView
    }   // Class UiListExtention
 
   
 
 
 
 
    internal class ExtUiListItem {
        // class vars (instance independend)
        const int DEF_NrFields = 4;
        /// <summary>
        /// DEF_NrFields must equal the number of children CreateUiElements adds (four), since
        /// RmFromGrid removes exactly that many. DEF_NrColm is the span of the background and
        /// overlay, covering columns 0 to 2.
        /// </summary>
        const int DEF_NrColm   = 3;
        /// <summary>
        /// Fully transparent but not null, so the overlay still takes WPF hit tests while the row
        /// underneath shows through.
        /// </summary>
        private static SolidColorBrush  DEF_Color_Transparent   = new SolidColorBrush(Color.FromArgb(0,128,128,128));
        private static SolidColorBrush  DEF_Color_Highligth_ON  = new SolidColorBrush(Colors.Chartreuse);
        private static SolidColorBrush  DEF_Color_BgBrush       = new SolidColorBrush(Colors.White);
        private static SolidColorBrush  DEF_Color_Mark          = new SolidColorBrush(Color.FromArgb(255,127,208,0));
        private static Thickness        DEF_MarginX             = new Thickness(3,0,5,0);
        private static Thickness        DEF_MarginBut           = new Thickness(3,2,3,2);
        // instance vars
        private CheckBox    oCbExtention;   // the lst item: extention, itc/atc/atn
        private Button      oDelButton;
        private Grid        oRowBackground; // for changing the background color (trasn/active)
        private ListView    oRowFourground; // there we catch the mouse events
 
        internal ExtUiListItem(UiListExtention oParent, Grid oGrid,int nRow) {
            CreateUiElements(oParent,oGrid,nRow);
        }   //ctor
 
        /// <summary>
        /// The background becomes white or the mark colour, replacing the transparent value set at
        /// creation.
        /// </summary>
        internal void SetValues(OneExtention o, bool bMark) {
            oCbExtention.Content    = o.sExt;
            oCbExtention.IsChecked  = o.bActive;
            if(bMark)
                oRowBackground.Background = DEF_Color_Mark;
            else
                oRowBackground.Background = DEF_Color_BgBrush;
        }   //SetValues
 
        internal void BringIntoView() {
            oCbExtention.BringIntoView();
        }   //BringIntoView

        private void CreateUiElements(UiListExtention oParent, Grid oGrid, int nRow) {
            // create this fields
            oRowBackground  = new Grid()      { HorizontalAlignment = HorizontalAlignment.Stretch,  Background = DEF_Color_Transparent,Tag=(nRow-1)  };
            // nRow is the one-based grid row; the Tags store nRow-1 so they equal the extension
            // index.
            Grid.SetRow(oRowBackground,nRow);Grid.SetColumn(oRowBackground,0);Grid.SetColumnSpan(oRowBackground,DEF_NrColm);
            oRowFourground  = new ListView()  { HorizontalAlignment = HorizontalAlignment.Stretch,  Background = DEF_Color_Transparent,Tag=(nRow-1)  };
            Grid.SetRow(oRowFourground,nRow);Grid.SetColumn(oRowFourground,0);Grid.SetColumnSpan(oRowFourground,DEF_NrColm);
            
            oCbExtention    = new CheckBox()  { VerticalAlignment = VerticalAlignment.Center
                                              }; 
            // The delete button goes in column 3, outside the overlay's three-column span, so its
            // clicks reach the button rather than the overlay.
            oDelButton      = new Button()    { Content="Delete", Tag = (nRow-1), Margin = DEF_MarginBut };
            // relate to parent grid
            {
                Grid.SetRow(oCbExtention,nRow);                     Grid.SetRow(oDelButton,nRow);    
                Grid.SetColumn(oCbExtention,1);                     Grid.SetColumn(oDelButton,3);             
            }
            // add to parent grid
            {
                oGrid.Children.Add(oRowBackground);                 oGrid.Children.Add(oCbExtention);        oGrid.Children.Add(oDelButton);  
                // Added last, the overlay lies above the background and checkbox in z-order and is
                // hit first by the mouse over columns 0 to 2.
                oGrid.Children.Add(oRowFourground);               
            }
            // populate events
            {
                oRowFourground.MouseEnter   += oParent.UiFieldEnter;     oRowFourground.MouseLeave   += oParent.UiFieldLeaf;
                oRowFourground.MouseDown    += oParent.ClickOnItem;         
                oDelButton.Click            += oParent.DelBtnClickOnItem;
                oRowFourground.PreviewMouseWheel += oParent.EvtMWheel;

            }
        }   //CreateUiElements

        internal void HighlightFld(bool bOn) {
            if(bOn)
                oRowBackground.Background = DEF_Color_Highligth_ON;
            else
                oRowBackground.Background = DEF_Color_BgBrush;
        }   // HighlightFld

        internal static void RmFromGrid(Grid oGrid) {
            int nChildCount = oGrid.Children.Count;
            // Removes the last DEF_NrFields children, whichever item they belong to: 14 children
            // remove indices 13 down to 10. With fewer than four children, nothing is removed.
            int nIndFirst   = nChildCount - DEF_NrFields;
            if(nIndFirst < 0) // illegal args
                return;
            for(int i = nChildCount-1; i >= nIndFirst; i--) {
                oGrid.Children.RemoveAt(i);
            }
        }   // RmFromGrid

    }   // Class ExtUiListItem

}   // namespace
