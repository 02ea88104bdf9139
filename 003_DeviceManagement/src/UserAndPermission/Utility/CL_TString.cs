/*
 * Collects string helpers used across the program: padding and reversing, comma-separated
 * collections, date and time checks, key=value lookup, character normalisation and spelling
 * numbers out in Persian words. Val_To_Alfa cuts a number into three-digit groups and passes each
 * to Convert_3_Digits, then joins the results with scale titles. Most members are static and share
 * no state apart from the KeysCheck table. Rev, FormatText, rowCount, NumRev and SplitFile are
 * instance methods, and NumRev relies on Rev. rowCount reads through ReadLineByte.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace DeviceManagement.UserAndPermission.Utility
{
  public class CL_TString : CL_TFile
  {
    /// <summary>
    /// A lone carriage return (0x0D), not a CR LF pair.
    /// </summary>
    public const char NewLine = (char) 0x0D;
    public CL_TString()
    {
    }

    /// <summary>
    /// This and the four Get*PartFile helpers below query FileVersionInfo for the executing
    /// assembly's own file, each returning one field of its version.
    /// </summary>
    string GetVersionCurrentFile()
    {
      return FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
    }
    int GetVersionMajorPartFile(string namefile)
    {
      return FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMajorPart;
    }
    int GetVersionMinorParFile(string namefile)
    {
      return FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMinorPart;
    }
    int GetVersionBuildPartFile(string namefile)
    {
      return FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileBuildPart;
    }
    int GetVersionPrivatePartFile(string namefile)
    {
      return FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FilePrivatePart;
    }
    string GetVersionFile(string namefile)
    {
      try
      {
        if (File.Exists(namefile))
        {
          string dd;
          FileVersionInfo v = FileVersionInfo.GetVersionInfo(namefile);
          dd = v.FileVersion;
          return dd;
        }
        return "0.0.0.0";
      }
      catch
      {
        return "None";
      }

    }
    /// <summary>
    /// Compares the two version strings as text with string.Compare, giving a negative, zero or
    /// positive result, not as numbers part by part.
    /// </summary>
    int CompairVer(string sourceFile, string destFile)
    {
      return string.Compare(GetVersionFile(sourceFile), GetVersionFile(destFile));
    }
    /// <summary>
    /// Counts occurrences of FoundChar, overlaps included, because each search restarts one
    /// character after the last match. For example, "aaa" with "aa" finds index 0, then index 1,
    /// then nothing, giving 2. An empty FoundChar stops the loop at once and returns 0.
    /// </summary>
    static int MainCountWord(string Word, string FoundChar)
    {
      string Txt = Word;
      int Count = 0;
      for (int i = 0; FoundChar.Length > 0 && Txt.IndexOf(FoundChar, i) >= 0; i = Txt.IndexOf(FoundChar, i) + 1)
      {
        Count = Count + 1;
      }
      return Count;
    }
    /// <summary>
    /// Spells a value from 0 to 999 in cardinal Persian words, each ending in a space. Text that
    /// does not parse as a whole number counts as 0, which yields an empty string. The hundreds
    /// word is written with its "و" connector first, and the ones step below replaces it when the
    /// value is a round hundred.
    /// </summary>
    static string Convert_3_Digits(string STemp)
    {
      string result = "";
      string T = "";
      long Sadgan = 0, Dahgan = 0, Yakan = 0, NewNo = 0;

      try
      {
        NewNo = Convert.ToInt64(STemp);
      }
      catch
      {
        NewNo = 0;
      };

      // Splits the number into Sadgan, Dahgan and Yakan digits. For example, 215 gives 2, 1 and 5.
      Sadgan = NewNo / 100;
      NewNo = NewNo % 100;

      Dahgan = NewNo / 10;
      Yakan = NewNo % 10;

      result = "";
      switch (Sadgan)
      {

        case 1:
          T = "یکصد و ";
          break;
        case 2:
          T = "دویست و ";
          break;
        case 3:
          T = "سیصد و ";
          break;
        case 4:
          T = "چهارصد و ";
          break;
        case 5:
          T = "پانصد و ";
          break;
        case 6:
          T = "ششصد و ";
          break;
        case 7:
          T = "هفتصد و ";
          break;
        case 8:
          T = "هشتصد و ";
          break;
        case 9:
          T = "نهصد و ";
          break;
        default:
          T = "";
          break;
      }
      result += T;
      switch (Dahgan)
      {
        // Ten to nineteen are single words, so Yakan is cleared here so that the ones switch adds
        // nothing. For example, 215 becomes the hundreds word followed by the word for fifteen.
        case 1:
          switch (Yakan)
          {

            case 0:
              T = "ده ";
              break;
            case 1:
              T = "یازده ";
              break;
            case 2:
              T = "دوازده ";
              break;
            case 3:
              T = "سیزده ";
              break;
            case 4:
              T = "چهارده ";
              break;
            case 5:
              T = "پانزده ";
              break;
            case 6:
              T = "شانزده ";
              break;
            case 7:
              T = "هفده ";
              break;
            case 8:
              T = "هجده ";
              break;
            case 9:
              T = "نوزده ";
              break;
            default:
              T = "";
              break;
          };
          Yakan = 0;
          break;
        case 2:
          if (Yakan == 0)
            T = "بیست ";
          else
            T = "بیست و ";
          break;
        case 3:
          T = (Yakan == 0) ? "سی " : "سی و ";
          break;
        case 4:
          T = (Yakan == 0) ? "چهل " : "چهل و ";
          break;
        case 5:
          T = (Yakan == 0) ? "پنجاه " : "پنجاه و ";
          break;
        case 6:
          T = (Yakan == 0) ? "شصت " : "شصت و ";
          break;
        case 7:
          T = (Yakan == 0) ? "هفتاد " : "هفتاد و ";
          break;
        case 8:
          T = (Yakan == 0) ? "هشتاد " : "هشتاد و ";
          break;
        case 9:
          T = (Yakan == 0) ? "نود " : "نود و ";
          break;
        default:
          T = "";
          break;
      };

      result += T;
      switch (Yakan)
      {
        // When the ones digit is 0 there are three cases. 0 yields nothing, and a value like 20
        // keeps the tens word already added. A round hundred, such as 300, clears result and uses
        // the hundreds word without its trailing connector, so no dangling "و" remains.
        case 0:
          if ((Dahgan + Sadgan) == 0)
            T = "";
          else if (Sadgan != 0 && Dahgan == 0 && Yakan == 0)
          {
            result = "";
            switch (Sadgan)
            {
              case 1:
                T = "یکصد ";
                break;
              case 2:
                T = "دویست ";
                break;
              case 3:
                T = "سیصد ";
                break;
              case 4:
                T = "چهارصد ";
                break;
              case 5:
                T = "پانصد ";
                break;
              case 6:
                T = "ششصد ";
                break;
              case 7:
                T = "هفتصد ";
                break;
              case 8:
                T = "هشتصد ";
                break;
              case 9:
                T = "نهصد ";
                break;
              default:
                T = "";
                break;
            }
          }
          else
            T = "";
          break;
        case 1:
          T = "یک ";
          break;
        case 2:
          T = "دو ";
          break;
        case 3:
          T = "سه ";
          break;
        case 4:
          T = "چهار ";
          break;
        case 5:
          T = "پنج ";
          break;
        case 6:
          T = "شش ";
          break;
        case 7:
          T = "هفت ";
          break;
        case 8:
          T = "هشت ";
          break;
        case 9:
          T = "نه ";
          break;
        default:
          T = "";
          break;
      }

      return (result + T);
    }
    /// <summary>
    /// Same digit split as the cardinal version, but the teens, the ones digits and the round
    /// twenty and thirty use ordinal forms. The bool only selects this overload, and its value is
    /// not read.
    /// </summary>
    static string Convert_3_Digits(string STemp, bool forCheck)
    {
      string result = "";
      string T = "";
      long Sadgan = 0, Dahgan = 0, Yakan = 0, NewNo = 0;

      try
      {
        NewNo = Convert.ToInt64(STemp);
      }
      catch
      {
        NewNo = 0;
      };

      Sadgan = NewNo / 100;
      NewNo = NewNo % 100;

      Dahgan = NewNo / 10;
      Yakan = NewNo % 10;

      result = "";
      switch (Sadgan)
      {

        case 1:
          T = "یکصد و ";
          break;
        case 2:
          T = "دویست و ";
          break;
        case 3:
          T = "سیصد و ";
          break;
        case 4:
          T = "چهارصد و ";
          break;
        case 5:
          T = "پانصد و ";
          break;
        case 6:
          T = "ششصد و ";
          break;
        case 7:
          T = "هفتصد و ";
          break;
        case 8:
          T = "هشتصد و ";
          break;
        case 9:
          T = "نهصد و ";
          break;
        default:
          T = "";
          break;
      }
      result += T;
      switch (Dahgan)
      {
        case 1:
          switch (Yakan)
          {

            case 0:
              T = "دهم ";
              break;
            case 1:
              T = "یازدهم ";
              break;
            case 2:
              T = "دوازدهم ";
              break;
            case 3:
              T = "سیزدهم ";
              break;
            case 4:
              T = "چهاردهم ";
              break;
            case 5:
              T = "پانزدهم ";
              break;
            case 6:
              T = "شانزدهم ";
              break;
            case 7:
              T = "هفدهم ";
              break;
            case 8:
              T = "هجدهم ";
              break;
            case 9:
              T = "نوزدهم ";
              break;
            default:
              T = "";
              break;
          };
          Yakan = 0;
          break;
        case 2:
          if (Yakan == 0)
            T = "بیستم ";
          else
            T = "بیست و ";
          break;
        case 3:
          T = (Yakan == 0) ? "سی ام " : "سی و ";
          break;
        case 4:
          T = (Yakan == 0) ? "چهل " : "چهل و ";
          break;
        case 5:
          T = (Yakan == 0) ? "پنجاه " : "پنجاه و ";
          break;
        case 6:
          T = (Yakan == 0) ? "شصت " : "شصت و ";
          break;
        case 7:
          T = (Yakan == 0) ? "هفتاد " : "هفتاد و ";
          break;
        case 8:
          T = (Yakan == 0) ? "هشتاد " : "هشتاد و ";
          break;
        case 9:
          T = (Yakan == 0) ? "نود " : "نود و ";
          break;
        default:
          T = "";
          break;
      };

      result += T;
      switch (Yakan)
      {
        case 0:
          if ((Dahgan + Sadgan) == 0)
            T = "";
          else if (Sadgan != 0 && Dahgan == 0 && Yakan == 0)
          {
            result = "";
            switch (Sadgan)
            {
              case 1:
                T = "یکصد ";
                break;
              case 2:
                T = "دویست ";
                break;
              case 3:
                T = "سیصد ";
                break;
              case 4:
                T = "چهارصد ";
                break;
              case 5:
                T = "پانصد ";
                break;
              case 6:
                T = "ششصد ";
                break;
              case 7:
                T = "هفتصد ";
                break;
              case 8:
                T = "هشتصد ";
                break;
              case 9:
                T = "نهصد ";
                break;
              default:
                T = "";
                break;
            }
          }
          else
            T = "";
          break;
        case 1:
          T = "یکم ";
          break;
        case 2:
          T = "دوم ";
          break;
        case 3:
          T = "سوم ";
          break;
        case 4:
          T = "چهارم ";
          break;
        case 5:
          T = "پنجم ";
          break;
        case 6:
          T = "ششم ";
          break;
        case 7:
          T = "هفتم ";
          break;
        case 8:
          T = "هشتم ";
          break;
        case 9:
          T = "نهم ";
          break;
        default:
          T = "";
          break;
      }

      return (result + T);
    }
    /// <summary>
    /// The characters CheckKeys reports as matches.
    /// </summary>
    static char[] KeysCheck = { '\'', '%', '[', ']', '*', '/', '}',  '{' }; 
    public static string GetCardNum()
    {
      return "";
    }
    /// <summary>
    /// Splits on commas only. An empty string gives a one-element array holding "".
    /// </summary>
    public static string[] SplitCollection(string collection)
    {
      return collection.Split(',');
    }
    /// <summary>
    /// Joins the items with commas and no trailing comma, so {"a","b","c"} gives "a,b,c". A null
    /// array returns "".
    /// </summary>
    public static string MergeCollection(string[] collection)
    {
      string str = "";
      if (collection == null)
      {
        return str;
      }

      for (int i = 0; i < collection.Length - 1; i++)
      {
        str += collection[i] + ",";
      }
      str += collection[collection.Length - 1];

      return str;
     
    }
    /// <summary>
    /// Builds an array one shorter than the input. Once the first element equal to removeItem is
    /// reached, every later slot takes its right-hand neighbour. For example, {"a","b","c"} without
    /// "b" gives {"a","c"}. The input must hold at least one element, or the array size is
    /// negative.
    /// </summary>
    public static string[] RemoveOneFromCollection(string[] collection,string removeItem)
    {
      string[] str = new string[collection.Length-1];
      bool shift = false;
      for (int i = 0; i < str.Length; i++)
      {
        if (collection[i] == removeItem)
        {
          shift = true;
        }

        if (shift)
          str[i] = collection[i+1];
        else
          str[i] = collection[i];
      }

      return str;
    }

    /// <summary>
    /// Always returns a new array with AddItem last. A null collection becomes a one-element array.
    /// </summary>
    public static string[] AddOneToCollection(string[] collection, string AddItem)
    {
      if (collection == null)
      {
        string[] s0 = new string[1];
        s0[0] = AddItem;
        return s0;
      }
      string[] s = new string[collection.Length + 1];
      for (int i = 0; i < collection.Length; i++)
      {
        s[i] = collection[i];
      }
      s[collection.Length] = AddItem;
      return s;
    }
    public static bool CheckKeys(char myChar)
    {
      for (int i = 0; i < KeysCheck.Length; i++)
			{
			  if (KeysCheck[i]==myChar)
	      {
		      return true;
        }
			}
      return false;
    }
    /// <summary>
    /// Reverses the string one character at a time, so "abc" gives "cba". Empty or all-whitespace
    /// input returns "".
    /// </summary>
    public string Rev(string s)
    {
      if (s.Trim() == "")
        return "";

      string str = "";
      for (int i = 0; i < s.Length; i++)
      {
        str = s.Substring(i, 1) + str;
      }
      return str;
    }
    /// <summary>
    /// Inserts a comma every N characters counted from the right by walking j backwards from the
    /// end. For example, "1234567" with N=3 gives "7", then "567", then "4,567", and finally
    /// "1,234,567". N must be non-zero, because i % N is evaluated on every step after the first.
    /// </summary>
    public string FormatText(string s, short N)
    {
      if (s.Length == 0)
        return "";

      string str = "";
      int j = 0;
      j = s.Length;

      for (int i = 0; i < s.Length; i++)
      {
        if (i % N == 0 && i != 0)
          str = s.Substring(j = j - 1, 1) + "," + str;
        else
          str = s.Substring(j = j - 1, 1) + str;
      }

      return str;

    }

    /// <summary>
    /// Reads with ReadLineByte until it returns "\n" or "EOF". The read that ends the loop is then
    /// subtracted from the count. A missing file gives 0.
    /// </summary>
    public int rowCount(string Fname)
    {
      int count = 0;
      string line;
      if (System.IO.File.Exists(Fname))
      {
        System.IO.FileStream rFile = new System.IO.FileStream(Fname, System.IO.FileMode.Open);
        while (true)
        {
          line = ReadLineByte(rFile);
          count++;
          if (line == "\n")
            break;
          else if (line == "EOF")
            break;
        }
        count--;
        rFile.Close();

      }
      return count;
    }
    /// <summary>
    /// Reverses each run of digits in place and leaves other characters where they are. t is true
    /// outside a run, and k marks where the current run began. For example, "ab12c345" gives
    /// "ab21c543". The block after the loop handles a run that reaches the end of the string.
    /// </summary>
    public string NumRev(string s)
    {
      bool t = true;
      int k = 1,r=1;
      int i = 0;
      for (i = 0; i < s.Length; i++)
      {
        char n = System.Convert.ToChar(s.Substring(i, 1));
        if (char.IsDigit(n) & t)
        {
          t = false;
          k = i;
        }
        if ((!char.IsDigit(n)) & (!t))
        {
          r = i;
          t = true;
          // The reversed run has the same length, so k and the later indexes stay valid after
          // the run is swapped in.
          s = s.Substring(0, k) + Rev(s.Substring(k, r - k)) + s.Substring(r);
        }
      }
      if (!t)
      {
        r = i;
        s = s.Substring(0, k) + Rev(s.Substring(k, r - k)) + s.Substring(r);
      }
      return s;
    }
    /// <summary>
    /// Centres text by adding spaces to the left and right in turn, left first, so an odd surplus
    /// lands on the left. For example, "ab" padded to 5 becomes " ab", then " ab ", then "  ab ".
    /// Text already at or over len is returned unchanged.
    /// </summary>
    public static string SpaceRL(string text, int len)
    {
      bool flag = true;
      while (text.Length < len)
      {
        if (flag)
          text = " " + text;
        else
          text = text + " ";

        flag = !flag;
      }
      return text;
    }
    public static string SpaceR(string text, int len)
    {
      while (text.Length < len)
        text = text + " ";
      return text;
    }
    public static string SpaceL(string text, int len)
    {
      while (text.Length < len)
        text = " " + text;
      return text;
    }
    /// <summary>
    /// Maps each ASCII digit to the matching extended Arabic-Indic digit from U+06F0 to U+06F9. All
    /// other characters are left untouched.
    /// </summary>
    public static string NumericLatinToFarsiTahoma(string myText)
    {
      return myText.Replace("0", "۰").Replace("1", "۱").Replace("2", "۲").Replace("3", "۳").Replace("4", "۴").Replace("5", "۵").Replace("6", "۶").Replace("7", "۷").Replace("8", "۸").Replace("9", "۹");

    }

    /// <summary>
    /// Returns len spaces, or "" when len is zero or negative.
    /// </summary>
    public static string Space(int len)
    {
      string text = "";

      while (text.Length < len)
        text = " " + text;

      return text;
    }


    /// <summary>
    /// The case-insensitive path upper-cases both strings before counting.
    /// </summary>
    public static int CountWord(string Word, string FoundChar, bool CaseSensetive)
    {
      if (CaseSensetive == true)
      {
        return MainCountWord(Word, FoundChar);
      }
      else
      {
        return MainCountWord(Word.ToUpper(), FoundChar.ToUpper());
      }
    }

    /// <summary>
    /// Returns 1 for a valid eight-digit yyyymmdd date, 0 for a bad month or day, and -1 for any
    /// other length, empty input included. Slashes, NUL characters and spaces are removed first.
    /// Non-digit characters make Convert.ToInt32 throw out of this method, and the year is parsed
    /// but never checked.
    /// </summary>
    public static int DateValidator(string date)
    {
      date = date.Replace("/", "").Replace((char)0, ' ').Replace(" ", "");
      if (!date.Trim().Equals("") && date.Length < 8)
        return -1;
      if (date.Length == 8)
      {
        
        {
          int year = Convert.ToInt32(date.Substring(0, 4)), month = Convert.ToInt32(date.Substring(4, 2)), day = Convert.ToInt32(date.Substring(6, 2));
          // Months 1 to 6 allow 31 days, months 7 to 11 allow 30, and month 12 allows 29. For
          // example, 14020731 returns 0 because month 7 stops at day 30.
          if (day > 31 || month > 12 || day == 0 || month == 0 || (month > 6 && day > 30) || (month == 12 && day > 29))
            return 0;
          else
            return 1;
        }
      }
      else
        return -1;
    }

    /// <summary>
    /// Expects "HH:MM" and returns 0 when it is valid or -1 when it is not. The character at index
    /// 2 is not checked, and non-numeric parts throw. For example, "24:00" returns -1.
    /// </summary>
    public static int TimeValidator(string time)
    {
      if (time.Length != 5)
        return -1;

      int hour = Convert.ToInt32(time.Substring(0, 2));
      int minute = Convert.ToInt32(time.Substring(3, 2));
      if (hour > 23 || minute > 59)
        return -1;
      return 0;
    }

    /// <summary>
    /// Returns -1 only when the end time comes before the begin time on the same day. Empty values,
    /// "00:00" or values that are not five characters long return 0 and are not compared. For
    /// example, "09:30" to "09:15" has equal hours and 15 &lt; 30, so it returns -1.
    /// </summary>
    public static int DurationTimeValidator(string beginTime, string endTime)
    {
      if (beginTime.Equals(string.Empty) || endTime.Equals(string.Empty) || beginTime.Equals("00:00") || endTime.Equals("00:00") || beginTime.Length != 5 || endTime.Length != 5)
        return 0;

      int[] time = new int[4];

      time[0] = Convert.ToInt32(beginTime.Trim().Substring(0, 2));
      time[1] = Convert.ToInt32(endTime.Trim().Substring(0, 2));
      time[2] = Convert.ToInt32(beginTime.Trim().Substring(3, 2));
      time[3] = Convert.ToInt32(endTime.Trim().Substring(3, 2));

      if (time[1] < time[0])
        return -1;
      if (time[0] == time[1] && time[3] < time[2])
        return -1;
      return 0;
    }

    /// <summary>
    /// Splits a backslash path into a folder part with a trailing backslash, the file name and the
    /// extension. The Split limit is the separator count plus 1, so no piece is merged.
    /// </summary>
    public void SplitFile(string PathFile,out string path,out string file,out string typeFile)
    {
      path="";
      file="";      
      typeFile = "";            
      
      string f="";
      string[] aryResult;
      int i=0;
      aryResult = PathFile.Split("\\".ToCharArray(),CountWord(PathFile,"\\",false)+1);
      foreach (string s in aryResult)
      {        
        i++;
        if (i==aryResult.Length)
        {
          f=s;
        }
        else            
         path = path + s+@"\";
      }      
      // The first non-empty piece becomes file, and each later piece overwrites typeFile. For
      // example, "C:\dir\a.b.txt" gives path "C:\dir\", file "a" and typeFile "txt". A name with
      // no dot leaves typeFile "".
      aryResult = f.Split(".".ToCharArray(), CountWord(f, ".", false) + 1);
      foreach (string s in aryResult)
      {
        if (file.Length == 0)
        {          
          file = s;
        }
        else
          typeFile = s;
      }
    }
    /// <summary>
    /// Strips leading characters equal to ch, which only matches when ch is one character long.
    /// "00120" with "0" gives "120". When nothing is left it returns "0", so "000" gives "0".
    /// </summary>
    public static string DelCharFirstWord(string Word, string ch)
    {
      string Txt = Word;
      while (Txt.Length > 0)
      {
        if (Txt.Substring(0, 1) == ch)
        {
          Txt = Txt.Substring(1, Txt.Length - 1);
        }
        else break;
      }
      if (Txt != "")
      {
        return Txt;
      }
      else
      {
        return "0";
      }
    }
    /// <summary>
    /// Strips trailing characters equal to ch and, unlike DelCharFirstWord, can return "".
    /// </summary>
    public static string DelCharLastWord(string Word, string ch)
    {
      string Txt = Word;
      while (Txt.Length > 0)
      {
        if (Txt.Substring(Txt.Length - 1, 1) == ch)
        {
          Txt = Txt.Substring(0, Txt.Length - 1);
        }
        else break;
      }
      return Txt;
    }
    /// <summary>
    /// After slashes are removed, an eight-character value becomes yyyy/mm/dd, so "14020715" gives
    /// "1402/07/15". Any other length takes two characters each for the year and month and the last
    /// two for the day, so "020715" gives "02/07/15".
    /// </summary>
    public static string FormatDate(string MyDate)
    {
      MyDate = MyDate.Replace("/", "");
      return (MyDate.Length == 8 ? MyDate.Substring(0, 4) : MyDate.Substring(0, 2)) + "/" + (MyDate.Length == 8 ? MyDate.Substring(4, 2) : MyDate.Substring(2, 2)) + "/" + Right(MyDate, 2);
    }

    /// <summary>
    /// Slashes are kept as given, and for lengths other than 8 the month is read from index 3. The
    /// res argument is not read.
    /// </summary>
    public static string FormatDate(string MyDate, bool res)
    {
        return (MyDate.Length == 8 ? MyDate.Substring(0, 4) : MyDate.Substring(0, 2)) + "/" + (MyDate.Length == 8 ? MyDate.Substring(4, 2) : MyDate.Substring(3, 2)) + "/" + Right(MyDate, 2);
    }


    /// <summary>
    /// Looks up a value in "key=value;key=value" text. Both strings are upper-cased and stripped of
    /// spaces first, so the value comes back upper-cased as well. For example, "Server = a; Db=x"
    /// with "db" becomes "SERVER=A;DB=X" and returns "X". A key that is not found returns "".
    /// </summary>
    public static string FindValueEqual(string myText, string myFind)
    {
      myText = myText.ToUpper().Replace(" ", "");
      myFind = myFind.ToUpper().Replace(" ", "");
      string res;
      if (myText.IndexOf(myFind, 0) > -1)
      {
        int n = myText.IndexOf(myFind, 0);
        int n1 = myText.IndexOf(";", n);
        if (n1 == -1)
          n1 = myText.Length;
        // Skips one separator character after the key. The value runs to the next ';' or to the
        // end of the text.
        int start = n + myFind.Length + 1;
        if (start > n1)
          return "";
        res = myText.Substring(start, n1 - start);
        return res;
      }
      else
        return "";
    }

    /// <summary>
    /// Falls back to def for null as well as empty text, since == on strings accepts null.
    /// </summary>
    public static string RetStr(string myText, string def)
    {
      if (myText == string.Empty || myText == null)
        return def;
      else
        return myText;
    }

    /// <summary>
    /// Splits words on any character in delimStr, fills OutText with the pieces, and returns them
    /// joined, which drops the delimiters. For example, "a,b;c" with ",;" gives {"a","b","c"} and
    /// returns "abc".
    /// </summary>
    public static string SplitTxt(string words,out string[] OutText, string delimStr)
    {
      int i, n;
      char[] delimiter ;
      string res ="";
      // With an empty delimStr, n is 1, so the Split limit returns the whole input as one piece.
      n= delimStr.Length == 0 ? 1 : words.Split(delimStr.ToCharArray()).Length;
      OutText = new string[n];
      delimiter = delimStr.ToCharArray();      
      string[] split = words.Split(delimiter, n);
      i=0;
      foreach (string s in split)
      {
        res += s;
        OutText[i] = s;
        i++;
      }
      return res;
    }
    /// <summary>
    /// Maps U+064A and U+0626 to U+06CC and leaves the keheh and LRM characters alone.
    /// </summary>
    public static string ConvertToWin2K_For_ye(string myString)
    {
      /// contert ي-ی

           myString = myString.Replace('\x064A'.ToString(), '\x06CC'.ToString());
           myString = myString.Replace('\x0626'.ToString(), '\x06CC'.ToString());
           return myString;
    }

    /// <summary>
    /// The reverse of ConvertToWin2K, except that a U+0626 changed by ConvertToWin2K_For_ye is not
    /// restored.
    /// </summary>
    public static string ConvertToWin98(string myString)
    {
      /// convert ك -ک and ی -ي and LRM character
      myString = myString.Replace('\x06CC'.ToString(), '\x064A'.ToString());
      myString = myString.Replace('\x06A9'.ToString(), '\x0643'.ToString());
      myString = myString.Replace('\x200E'.ToString(), ' '.ToString());
      return myString;
    }
    public static string ConvertToWin2K(string myString)
    {
      /// convert ي-ی and ك -ک and LRM character
      myString = myString.Replace('\x064A'.ToString(), '\x06CC'.ToString());
      myString = myString.Replace('\x0643'.ToString(), '\x06A9'.ToString());
      myString = myString.Replace('\x200E'.ToString(), ' '.ToString());

      return myString;
    }
    /// <summary>
    /// The boolean counterpart of DateValidator, using the same month and day rules. Only slashes
    /// are removed, and any length other than 8 is false. Null input or non-digit text throws
    /// inside the try and ends in the catch, which returns false.
    /// </summary>
    public static bool CheckDate(string myText)
    {
      
      try
      {
        myText = myText.Replace("/", "");
        if (myText == null || myText.Length != 8)
          return false;
        if (myText.Length == 8)
        {
          int year = Convert.ToInt32(myText.Substring(0, 4));
          int month = Convert.ToInt32(myText.Substring(4, 2));
          int day = Convert.ToInt32(myText.Substring(6, 2));
          {
            if (day > 31 || month > 12 || day == 0 || month == 0 || (month > 6 && day > 30) || (month == 12 && day > 29))
            {
              return false;
            }
          }
        }
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Spells a whole number in Persian cardinal words. The input is normalised through decimal,
    /// and text that does not parse becomes "0", which returns the zero word. The digits are cut
    /// into three-digit groups from the right, each group is worded by Convert_3_Digits, and the
    /// groups are then joined from highest to lowest with the NTitle scale words.
    /// </summary>
    public static string Val_To_Alfa(string StrVal)
    {
      int i, j;
      string T;
      string[] Val3 = new string[9];
      string[] TVal = new string[9];
      string[] NTitle = new string[9];

      try
      {
        StrVal = Convert.ToDecimal(StrVal).ToString();
      }
      catch
      {
        StrVal = "0";
      };
      if (StrVal == "" || StrVal == "0")
      {
        T = "صفر";
        return T;
      }


      for (i = 0; i < 9; i++)
      {
        Val3[i] = "";
        TVal[i] = "";
      }

      NTitle[0] = "";
      NTitle[1] = "هزار و ";
      NTitle[2] = "میلیون و ";
      NTitle[3] = "میلیارد و ";
      NTitle[4] = "تریلون و ";
      NTitle[5] = "ترلیارد و ";
      NTitle[6] = "بیلیارد و ";

      // j is the number of groups. For example, 4 digits give 2 groups and 6 digits give 2.
      if ((StrVal.Length % 3) != 0)
      {
        j = (StrVal.Length / 3) + 1;
      }
      else
      {
        j = (StrVal.Length / 3);
      };
      // Group i, for i below Length/3, is the full block of three digits ending 3*i characters
      // from the end. The 1 or 2 leftover leading digits fill the last group. For example, "1005"
      // gives "005" and then "1".
      for (i = 0; i <= j - 1; i++)
      {
        if (i > (StrVal.Length / 3) - 1)
        {
          Val3[i] = StrVal.Substring(0, StrVal.Length % 3);
        }
        else
        {
          Val3[i] = StrVal.Substring((StrVal.Length - (((i + 1) * 3) - 3)) - 3, 3);
        }

        TVal[i] = Convert_3_Digits(Val3[i]);
      };
      T = "";
      // Each non-empty group is prepended with its scale title, so the highest group ends up on
      // the left. A "000" group words to "" and is skipped along with its title. TVal[j] is still
      // "" from the initial fill.
      for (i = 0; i <= j; i++)
      {
        if (TVal[i] != "")
        {
          T =TVal[i] + NTitle[i] + T;
        }
      };
      T = T.Trim();
      // When the lowest groups are empty, a trailing " و" is left over. For example, 1000 gives
      // the word for 1 plus "هزار و", and this step cuts it back to the word for 1 plus "هزار".
      if (T.IndexOf("و") > -1)
      {
        if (StrVal.Length > 1 && T.Substring(T.Length - 1, 1) == "و" && T.Substring(T.Length - 2, 1) == " ")
          T = T.Substring(0, T.Length - 2);
      }
      return T;
    }

    /// <summary>
    /// Same grouping as the cardinal version, but each group is worded by the ordinal-form
    /// Convert_3_Digits overload.
    /// </summary>
    public static string Val_To_Alfa(string StrVal,bool forCheckDisplay)
    {
      int i, j;
      string T;
      string[] Val3 = new string[9];
      string[] TVal = new string[9];
      string[] NTitle = new string[9];

      try
      {
        StrVal = Convert.ToDecimal(StrVal).ToString();
      }
      catch
      {
        StrVal = "0";
      };
      if (StrVal == "" || StrVal == "0")
      {
        T = "صفر";
        return T;
      }


      for (i = 0; i < 9; i++)
      {
        Val3[i] = "";
        TVal[i] = "";
      }
      
      NTitle[0] = "";
      NTitle[1] = "هزار و ";
      NTitle[2] = "میلیون و ";
      NTitle[3] = "میلیارد و ";
      NTitle[4] = "تریلون و ";
      NTitle[5] = "ترلیارد و ";
      NTitle[6] = "بیلیارد و ";

      if ((StrVal.Length % 3) != 0)
      {
        j = (StrVal.Length / 3) + 1;
      }
      else
      {
        j = (StrVal.Length / 3);
      };
      for (i = 0; i <= j - 1; i++)
      {
        if (i > (StrVal.Length / 3) - 1)
        {
          Val3[i] = StrVal.Substring(0, StrVal.Length % 3);
        }
        else
        {
          Val3[i] = StrVal.Substring((StrVal.Length - (((i + 1) * 3) - 3)) - 3, 3);
        }
      
        TVal[i] = Convert_3_Digits(Val3[i], forCheckDisplay);

      };
      T = "";
      for (i = 0; i <= j; i++)
      {
        if (TVal[i] != "")
        {
          T = TVal[i] + NTitle[i] + T;
        }
      };
      T = T.Trim();
      if (T.IndexOf("و") > -1)
      {
        if (StrVal.Length > 1 && T.Substring(T.Length - 1, 1) == "و" && T.Substring(T.Length - 2, 1) == " ")
          T = T.Substring(0, T.Length - 2);
      }
      return T;
    }

    /// <summary>
    /// Returns the last Count characters, or the whole string when it is shorter than Count.
    /// </summary>
    public static string Right(string myText, int Count)
    {
      if (myText.Length < Count)
      {
        return myText;
      }
      else
      {
        return myText.Substring(myText.Length - Count, Count);
      }
    }
  }
}
