/*
 * Runs xUnit facts against the Extentions list, which is built from a saved string of extention
 * and flag pairs. The facts check that the string is read and written back unchanged, and that
 * edits reach the save string at once but the active list only after BuildActiveList. They also
 * check that text lookups ignore case, that a list with no active entry is invalid, and that a
 * clone is unaffected by later edits. Each fact builds its own list, so they share no state.
 */
using Xunit;

namespace DelOrfIfNoJpg {
    /// <summary>
    /// the extention list that the scan and the configuration dialog rest on
    /// </summary>
    public class ExtentionsTests {

        [Fact]
        public void SavedStringGivesListAndBack() {
            Extentions oExt = new Extentions("orf,1,xmp,0");
            Assert.Equal(2, oExt.GetList().Count);
            Assert.Equal("*.orf", oExt.StrActiveExtentions);
            Assert.Equal(1, oExt.CountActive);
            Assert.Equal("orf", oExt.GetActive(0).sExt);
            // The pairs are expected to come back unchanged, with orf active and xmp inactive.
            Assert.Equal("orf,1,xmp,0", oExt.GetSaveString());
            // a one-letter extention must not be read as an active flag
            Assert.Equal("orf,1,x,1", new Extentions("orf,1,x,1").GetSaveString());
        }   //SavedStringGivesListAndBack

        [Fact]
        public void AddClickDelShowInSaveStringAndActiveList() {
            Extentions oExt = new Extentions("orf,1,xmp,0");
            int nInd = oExt.Add(new OneExtention("cr2", false));
            // The new entry is appended after orf and xmp, so its index is 2.
            Assert.Equal(2, nInd);
            oExt.ClickOnExtention(nInd);
            oExt.Del(1);
            // cr2 was clicked from inactive to active and xmp at index 1 was deleted, which leaves
            // orf,1,cr2,1.
            Assert.Equal("orf,1,cr2,1", oExt.GetSaveString());
            Assert.Equal("*.orf", oExt.StrActiveExtentions); // not before BuildActiveList
            oExt.BuildActiveList();
            Assert.Equal("*.orf;*.cr2", oExt.StrActiveExtentions);
            Assert.Equal(2, oExt.CountActive);
        }   //AddClickDelShowInSaveStringAndActiveList

        [Fact]
        public void GetByTxtIgnoresCase() {
            Extentions oExt = new Extentions("orf,1,xmp,0");
            Assert.Equal(1, oExt.GetByTxt("XMP"));
            Assert.Equal(-1, oExt.GetByTxt("cr2"));
        }   //GetByTxtIgnoresCase

        [Fact]
        public void NotValidWithoutActiveExtention() {
            Extentions oExt = new Extentions("orf,1,xmp,0");
            Assert.True(oExt.Valid());
            // Clicking orf switches it off, so no entry is active any more.
            oExt.ClickOnExtention(0);
            Assert.False(oExt.Valid());
        }   //NotValidWithoutActiveExtention

        [Fact]
        public void CloneKeepsItsStateWhenOriginalIsEdited() {
            Extentions oExt = new Extentions("orf,1,xmp,0");
            oExt.GetActive(0).nFound = 3;
            Extentions oSave = oExt.Clone();
            oSave.ClearCounters(); // the scan of the clone leaves the original alone
            Assert.Equal(3, oExt.GetActive(0).nFound);
            oExt.ClickOnExtention(0);
            oExt.ClickOnExtention(1);
            oExt.Add(new OneExtention("cr2", true));
            oExt.Del(0);
            // The clone still holds the pairs it was made from.
            Assert.Equal("orf,1,xmp,0", oSave.GetSaveString());
        }   //CloneKeepsItsStateWhenOriginalIsEdited

    }   //Class ExtentionsTests
}   // namespace
