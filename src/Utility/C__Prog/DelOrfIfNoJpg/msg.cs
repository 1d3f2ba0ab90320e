using System.Windows.Controls;

namespace DelOrfIfNoJpg {
    internal class MsgOut {

        TextBlock   m_oTxt;
        bool        m_bEmpty = true;
 
        internal MsgOut(TextBlock o) {
            m_oTxt = o;
        }   //constructor setting
 
        internal void Init(string s = "") {
            m_oTxt.Text = s;
            // An empty Init makes the next Println replace the text instead of adding a leading
            // line feed.
            m_bEmpty = (s.Length <= 0);
        }   //Init

        internal void Println(string s) {
            // The first line is written without "\n"; every later line is preceded by one.
            if(m_bEmpty) { // the first string also inits the bool.
                m_bEmpty = false;
                m_oTxt.Text = s;
            } else { // not empty, i.e append LineFeed + s
                m_oTxt.Text += "\n" + s;
            }
        }   //Println

    }   //Class MsgOut
}   // namespace
