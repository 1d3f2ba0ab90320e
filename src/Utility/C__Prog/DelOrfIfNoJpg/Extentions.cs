/*
 * Keeps the user's list of file extensions, each with an active flag, and converts it to and from
 * a comma-separated save string of extension/flag pairs. The full list is what the UI edits. A
 * separate active list and a semicolon-joined pattern string are derived from it only when
 * BuildActiveList runs, so after Add, Del or ClickOnExtention callers must call it again before
 * reading CountActive, GetActive or StrActiveExtentions. Per-extension scan counters live on the
 * OneExtention entries and are reset through the active list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DelOrfIfNoJpg {
    internal class Extentions {

        // Member
 
        List<OneExtention> m_oList      = new List<OneExtention>();
        /// <summary>
        /// Filled by BuildActiveList with the same OneExtention objects that m_oList holds, not
        /// with copies.
        /// </summary>
        List<OneExtention> m_oActiveList = new List<OneExtention>();

        private string m_sActiveExtentions = "";

        internal Extentions(string sStr = null) {
            m_oList = new List<OneExtention>();
            if(sStr == null || sStr.Length <= 0)
                return;
            // if string not null and len > 0: decode 
            OneExtention oExt;
            string [] arrStr = sStr.Split(',');
            // Input is read as pairs: "orf,1,cr2,0" gives orf active and cr2 inactive. A trailing
            // unpaired item fails the i+1 test and is skipped, and pairs the factory rejects are
            // dropped.
            for(int i = 0;i+1 < arrStr.Length;i += 2) {
                oExt = OneExtention.Factory(arrStr[i],arrStr[i+1]); // use factory, because we have 2 diff. strings
                if(oExt != null)
                    Add(oExt);
            }
            // Only reached for a non-empty string; an empty constructor leaves the active list
            // empty and the pattern string "".
            BuildActiveList();
        }   //constructor
 
 
        internal void BuildActiveList() {
            m_oActiveList     = new List<OneExtention>();
            m_sActiveExtentions = "";
            for(int i = 0;i < m_oList.Count;i++) {
                if(m_oList[i].bActive) {
                    m_oActiveList.Add(m_oList[i]); // for quick access in scan
                    // The leading ';' is cut off afterwards, so active orf and cr2 give
                    // "*.orf;*.cr2".
                    m_sActiveExtentions += ";*." + m_oList[i].sExt; // for fileDialog
                }
            }
            if(m_sActiveExtentions.Length > 0)
                m_sActiveExtentions = m_sActiveExtentions.Substring(1);
        }   //BuildActiveList

  
        internal List<OneExtention> GetList() {
            return(m_oList);
        }   //GetList

        internal int Add(OneExtention oExt) {
            if(oExt != null)
                m_oList.Add(oExt);
            // Index of the last entry, which is the new one when oExt was added; a null argument
            // returns the previous last index, or -1 on an empty list.
            return(m_oList.Count - 1);
        }   //Add
 
        internal Extentions Clone() {
            // Entries are copied as new objects, so toggling the clone leaves this list untouched;
            // counters are not copied and start at zero. The clone's active list holds its own
            // copies, separate from the clone's m_oList entries.
            Extentions oRet = new Extentions(); // creates emty list
            for(int i = 0;i < m_oList.Count;i++)    // populate list
                oRet.m_oList.Add(new OneExtention(m_oList[i].sExt, m_oList[i].bActive));
            for(int i = 0;i < m_oActiveList.Count;i++) 
                oRet.m_oActiveList.Add(new OneExtention(m_oActiveList[i].sExt, m_oActiveList[i].bActive));
            oRet.m_sActiveExtentions = m_sActiveExtentions;
            return(oRet);
        }   //Clone

        internal void ClickOnExtention(int nInd) {
            if(nInd < 0 || nInd >= m_oList.Count)
                return;
            OneExtention oExt = m_oList[nInd];
            // Changes only the full list; the active list and pattern string follow after the next
            // BuildActiveList.
            oExt.bActive = !oExt.bActive;
        }   //ClickOnExtention

        internal void Del(int nInd) {
            if(nInd < 0 || nInd >= m_oList.Count)
                return;
            m_oList.RemoveAt(nInd);
        }   //Del

        internal int GetByTxt(string s) {
            int nRet = -1; // not found
            if(s == null || s.Length <= 0)
                return(nRet);
            // Matching is case-insensitive because each entry also stores its lowercase form in
            // sExt4Cmp; the first matching index wins.
            s = s.ToLower();
            for(int i = 0;i < m_oList.Count;i++) {
                if(m_oList[i].IsExt(s)) {
                    nRet = i;
                    break;
                }
            }
            return(nRet);
        }   //GetByTxt

        internal string GetSaveString() {
            string sRet = "";
            for(int i = 0;i < m_oList.Count;i++) {
                // Produces the format the constructor parses, e.g. "orf,1,cr2,0"; an empty list
                // gives "".
                sRet += "," + m_oList[i].sExt + "," + (m_oList[i].bActive ? "1" : "0");
            }
            if(sRet.Length > 0)
                sRet = sRet.Substring(1); // rm leading comma
            return(sRet);
        }   //GetSaveString

        internal bool Valid() {
            bool bRet = false;
            // Checks the full list rather than the active list, so toggles made since the last
            // BuildActiveList are counted.
            for(int i = 0;i < m_oList.Count;i++) {
                if(m_oList[i].bActive) {
                    bRet = true;
                    break;
                }
            }
            return(bRet);
 
        }   //Valid

        /// <summary>
        /// groups the extentions in for example: "*.orf;*.cr2"
        /// </summary>
        internal string StrActiveExtentions { get{ return(m_sActiveExtentions); }}

        /// <summary>
        /// nr of active extentions
        /// </summary>
        internal int CountActive { get{ return(m_oActiveList.Count); } }

        /// <summary>
        /// gets item by ind from active list (for quick access in scan)
        /// </summary>
        internal OneExtention GetActive(int nInd) {
            if(nInd < 0 || nInd >= m_oActiveList.Count)
                return(null);
            return(m_oActiveList[nInd]);
        }   // GetActive

        internal void ClearCounters() {
            // Only entries in the active list are reset; inactive ones keep their counts.
            foreach(OneExtention oExt in m_oActiveList) {
                oExt.ClearCounters();
            }
        }   //ClearCounters

    }   // class Extentions





    /// <summary>
    /// One extension as typed (without "*."), its lowercase form for comparison, its checked state,
    /// and the scan counters nFound and nFoundWithoutJpg.
    /// </summary>
    internal class OneExtention {
        internal string sExt;       // extention without *. 
        internal string sExt4Cmp;   // lower for string comare
        internal bool   bActive;    // chbx checked
        // harvest fileds
        internal int    nFound;
        internal int    nFoundWithoutJpg;

        internal OneExtention(string sE, bool bA) {
            sExt        = sE;
            // sE must not be null, as ToLower is called on it; Factory checks this before
            // constructing.
            sExt4Cmp    = sExt.ToLower();
            bActive     = bA;
        }   //constructor
     
        internal bool IsExt(string sInLowerCase) {
            if(sInLowerCase == null || sInLowerCase.Length < 0)
                return(false);
            // CompareTo is culture-sensitive and returns 0 on equality; callers pass an already
            // lowercased string, as GetByTxt does.
            if(sExt4Cmp.CompareTo(sInLowerCase) == 0)
                return(true);
            return(false);
        }   //IsExt

        /// <summary>
        /// factory
        /// </summary>
        internal static OneExtention Factory(string sExt, string sActive) {
            // The flag must be exactly one character: "1" means active and any other single
            // character inactive, while an empty extension or a longer flag yields null.
            if(sExt == null || sExt.Length <= 0 || sActive == null || sActive.Length != 1)
                return(null);
            OneExtention oRet = new OneExtention(sExt, sActive.CompareTo("1") == 0);
            return(oRet);
        }   //Factory
 
        internal void ClearCounters() {
            nFound = 0;
            nFoundWithoutJpg = 0;
        }   //ClearCounters
 

    }   //Class OneExtention





}   // namespace
