using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;



using System.Globalization;
using System.Threading;

using System.Windows.Threading;






namespace xt.utl {
    /// <summary>
    /// Static helpers shared by the tools: string-to-number parsing, epoch times, culture-based
    /// date and separator text, and random numbers.
    /// </summary>
    public class XtUtl {

        // async
        public static async Task Sleep(int nMilliSec) {
            await Task.Delay(TimeSpan.FromMilliseconds(nMilliSec));
        }
            
        //
        // int to string with leading zero, eg 9 => '09', 12 => '12'
        //
        public static string N2ZStr2(int n) {
            // Only values below 10 get the zero, so 100 stays "100". Negative values also get the
            // prefix.
            if(n <= 9)
                return "0" + n;
            else
                return "" + n;
        } //N2ZStr2



        /// <summary>
        /// decoding string to a value. Also allowed are strings like '#0C39c3'.
        /// If a decoding error is discovered, 'nDefault' is returned.
        /// </summary>
        /// <param name="s">string to decode</param>
        /// <param name="nDefault">default value, returned when a decodng error is discovered</param>
        /// <returns></returns>
        public static int Atoi(string s,int nDefault=0) {
            if(s == null)
                return(nDefault);
            s = s.Trim();
            if(s.Length <= 0)
                return(nDefault);
            // Only a 7-character string starting with '#' takes the hex path. Any other '#' input
            // goes to Int32.Parse, fails and returns nDefault.
            if(s.Length == 7 && s.StartsWith("#")) // always interpret strings like '#0C39c3' as 'hex-colors'
                return(HexAtoi(s,nDefault));
            int nRet = nDefault;
            // Int32.Parse uses the current culture. Bad format, overflow or a non-numeric string
            // all give nDefault.
            try {nRet = Int32.Parse(s);} catch {nRet = nDefault;}
            return(nRet);
        } //Atoi
        //
        public static long Atol(string s,long lDefault=0) {
            if(s == null)
                return(lDefault);
            s = s.Trim();
            if(s.Length <= 0)
                return(lDefault);
            long lRet = lDefault;
            try {lRet = Int64.Parse(s);} catch {lRet = lDefault;}
            return(lRet);
        } //Atol
        //
        /// <summary>
        /// string -> integer (from hex string)
        /// </summary>
        public static int HexAtoi(string sHexNumber,int nDefault) {
            // Only the length and the '#' are checked here. The six remaining characters must be
            // hex digits, or Byte.Parse throws instead of returning nDefault.
            if(sHexNumber == null || sHexNumber.Length != 7 || !sHexNumber.StartsWith("#"))
                return(nDefault);
            // The pairs pack as R<<16 | G<<8 | B. For example, "#0C39c3" gives 12*65536 + 57*256 +
            // 195 = 801219.
            return(
                    (  (Byte.Parse(sHexNumber.Substring(1,2),NumberStyles.HexNumber) << 8) + 
                        Byte.Parse(sHexNumber.Substring(3,2),NumberStyles.HexNumber) 
                    ) << 8
                ) + Byte.Parse(sHexNumber.Substring(5,2),NumberStyles.HexNumber) ;
        } //HexAtoi
      

        /// <summary>
        /// Subtracting this from DateTime.UtcNow ignores the kind, so the difference counts from
        /// midnight 1.1.1970 UTC.
        /// </summary>
        private static DateTime oMSecSince1970 = new DateTime(1970,1,1); // 1.1.1970 0:0:0
        
        public static  long GetMSecSince() {
            TimeSpan oTS = DateTime.UtcNow - oMSecSince1970;
            // A tick is 100 ns, so dividing by 10000 gives milliseconds.
            return(oTS.Ticks / 10000);
        } //GetMSecSince

        public static long GetSecSince() {
            return(GetMSecSince() / 1000);
        } //GetSecSince
 
      
        /// <summary>
        /// null in=> current date/time in usere format and local dast/time 
        /// file-time in =>  user format - culture dependend local date/time
        /// </summary>
        internal static string GetDateInUserFormat(long lDate, string sFormat = "G") { // G = DateTimeFormatInfo.GeneralWithSeconds
            string sRet = "";
            // systemdefined cultureInfo if not yet
            if(m_oCultureInfo == null)
                m_oCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Zero or negative means "now". Any other value is read as a Windows file time and
            // shown as local time.
            if(lDate <= 0)
                sRet = DateTime.Now.ToString(sFormat, m_oCultureInfo); // abhängig von current/utc 
            else
                sRet = DateTime.FromFileTime(lDate).ToString(sFormat, m_oCultureInfo);// abhängig von current/utc
            return(sRet);
        }   //GetDateInUserFormat
        //
        internal static string GetDate8() {
            string sRet = "";
            // systemdefined cultureInfo if not yet
            if(m_oCultureInfo == null)
                m_oCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            sRet = DateTime.UtcNow.ToString("dd.MM.yyyy",m_oCultureInfo);
            // "dd.MM.yyyy" puts day, month and year at offsets 0, 3 and 6. They are re-joined with
            // '_' into the form dd_MM_yyyy.
            return(sRet.Substring(0,2) + "_" + sRet.Substring(3,2) + "_" + sRet.Substring(6,4));
        } //GetDate8
  
   
         /// <summary>
         /// This is taken from the calling thread on first use and then kept, so later culture
         /// changes are not seen.
         /// </summary>
         private static CultureInfo m_oCultureInfo = null;
 
   
         /// <summary>
        /// get currency or decial culture defined char, sw = 1(curr sep) or 2(decimal sep)
        /// </summary>
        internal static string GetCultureChars(int nSw) {
            // systemdefined cultureInfo if not yet
            if(m_oCultureInfo == null)
                m_oCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            // 1 selects the currency group separator. Any other value returns the currency decimal
            // separator.
            if(nSw == 1)
                return(m_oCultureInfo.NumberFormat.CurrencyGroupSeparator);
            return(m_oCultureInfo.NumberFormat.CurrencyDecimalSeparator);
        }   //GetCultureChars

        // test for empty date/time
        public static bool IsEmpty(DateTime oDT) {
            return(oDT == default(DateTime));
        }
      

        private static Random oRnd = null;
        
        public static int GetRndNr(int nMinLE,int nMaxGT)   {
            if(oRnd == null)
                oRnd = new Random();    // pseudo (initialized with system time)
            // The upper bound is exclusive, so GetRndNr(1,7) yields 1 to 6. Next throws if the
            // minimum is greater than the maximum.
            return oRnd.Next(nMinLE,nMaxGT);    // returns a value with minimum LE to a max less GT
        }   //GetRndNr
        


    } // Class XtUtl


} // Namespace
