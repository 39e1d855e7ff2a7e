/*
 * Holds program-wide paths and helpers. The static constructor reads the executable path, the
 * version text and the per-user data folders once, and builds the list of characters that may not
 * appear in a file name. SafeFileNameEncode turns any string into a file name: it adds a leading
 * '#' and replaces each listed character with '$' plus the hex of its UTF-8 bytes.
 * TrySafeFileNameDecode reverses this, calling ExtractEscapedFileNameChar for each '$', which in
 * turn uses IsHexDigit and HexToByte. Both directions read the shared FInvalidFileNameChars, and
 * the round trip relies on '$' being in that list. The static methods take a TCommon.o Self, and
 * the code here passes TCommon.o.fm.
 */
using System;
using System.Text;
using Borland.Vcl;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;

namespace Torlanor.FTEditor
{
    [Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Common")]
    public partial class TCommon
    {
        /// <summary>
        /// The six path and version fields are filled once by the static constructor and are only
        /// read afterwards, through the read-only properties below.
        /// </summary>
        private static string FProgramFileName;
        private static string FProgramFilePath;
        private static string FProgramFileFolder;
        private static string FApplicationDataFolder;
        private static string FVersionString;
        private static string FColorSchemaFolder;
        /// <summary>
        /// Holds the upper-cased system list plus any ExplicitInvalidFileNameChars entries it
        /// lacked. It only grows, and only in the static constructor. IsInvalidFileNameChar scans
        /// it on every call, so its contents decide what SafeFileNameEncode escapes.
        /// </summary>
        private static char[] FInvalidFileNameChars;
        public static readonly char[] ExplicitInvalidFileNameChars;

        static TCommon()
        {
            // These nine characters are added to the system list. '$' is the escape marker, so it
            // has to be escaped itself, or a literal '$' would be read back as an escape.
            ExplicitInvalidFileNameChars = new char[] {
            '/',
            '\\',
            ':',
            '*',
            '?',
            '<',
            '>',
            '|',
            '$'
            };
            // Application.ExeName is the full path of the running executable. The file name, the
            // folder and the version info are all taken from this one path.
            FProgramFilePath = Borland.Vcl.Units.Forms.Application.ExeName;
            FProgramFileName = System.IO.Path.GetFileName(FProgramFilePath);
            FProgramFileFolder = System.IO.Path.GetDirectoryName(FProgramFilePath);
            FApplicationDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            // The two Combine calls append fixed subfolders to the per-user roaming data folder.
            // Nothing here creates them on disk.
            FApplicationDataFolder = System.IO.Path.Combine(FApplicationDataFolder, "Torlanor");
            FApplicationDataFolder = System.IO.Path.Combine(FApplicationDataFolder, "FTEditor");
            int I;
            {
                // VersionString keeps the FileVersion text from the executable's version resource
                // exactly as stored, without parsing it.
                System.Diagnostics.FileVersionInfo f = System.Diagnostics.FileVersionInfo.GetVersionInfo(FProgramFilePath);
                FVersionString = f.FileVersion;
            }
            // The colour schema folder sits inside the application data folder.
            // EnsureColorSchemaFolderExists creates it when needed.
            FColorSchemaFolder = System.IO.Path.Combine(FApplicationDataFolder, "ColorSchema");
            // Entries are upper-cased so that IsInvalidFileNameChar can compare an upper-cased
            // input char against this list.
            FInvalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
            {
                int stop = ((FInvalidFileNameChars != null ? FInvalidFileNameChars.Length : 0)) - 1;
                int i = 0;
                // With an empty list, stop is -1 and this guard skips the do-while, which would
                // otherwise run its body once. The stop++ turns the inclusive last index into the
                // exit value the loop compares against.
                if (i <= stop)
                {
                    stop++;
                    do
                    {
                        FInvalidFileNameChars[i] = char.ToUpper(FInvalidFileNameChars[i], CultureInfo.InvariantCulture);
                        i++;
                    }
                    while (i != stop);
                }
            }

            // The bound 8 matches the nine entries above. Characters already in the system list
            // are skipped so none appears twice.
            for (I = 0; I <= 8; I++)
            {
                // This check runs after the upper-casing pass and also sees entries appended in
                // earlier iterations, so each explicit character is compared against the list as
                // it stands so far.
                if (!IsInvalidFileNameChar(TCommon.o.fm, ExplicitInvalidFileNameChars[I]))
                {
                    int L = ((FInvalidFileNameChars != null ? FInvalidFileNameChars.Length : 0));
                    // Each missing character grows the array by one and is written into the new
                    // last slot, L. checked makes an overflowing length throw instead of wrapping.
                    System.Array.Resize(ref FInvalidFileNameChars, checked(L + 1));
                    FInvalidFileNameChars[L] = ExplicitInvalidFileNameChars[I];
                }

            }
        }

        [Borland.Delphi.TMethodAttribute(4)]
        private static bool IsHexDigit(TCommon.o Self, char value)
        {
            // Only ASCII 0-9, A-F and a-f pass. These are the digits the hex parse in HexToByte
            // accepts, so a pair that passes here parses without error.
            if ((value >= '0' && value <= '9') ||
                (value >= 'A' && value <= 'F') ||
                (value >= 'a' && value <= 'f'))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Callers must leave at least two characters from idx, and both must be hex digits.
        /// Otherwise Substring or Byte.Parse throws. ExtractEscapedFileNameChar checks both digits
        /// before it calls this.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4)]
        private static byte HexToByte(TCommon.o Self, string value, int idx)
        {

            // idx is 1-based. Two characters starting at idx are parsed as one hex byte, for
            // example "2F" at idx 1 gives 0x2F.
            return Byte.Parse(value.Substring(checked(idx - 1), 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);

        }

        /// <summary>
        /// Linear scan that stops at the first match. It returns false when the list is null or
        /// empty.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4)]
        private static bool IsInvalidFileNameChar(TCommon.o Self, char value)
        {
            int stop;
            bool result = false;
            int i = 0;
            stop = ((FInvalidFileNameChars != null ? FInvalidFileNameChars.Length : 0)) - 1;
            if (i <= stop)
            {
                stop++;
                do
                {
                    // The comparison is case-insensitive, so a letter is treated as invalid if its
                    // upper-case form is in the list.
                    char upper = char.ToUpper(value, CultureInfo.InvariantCulture);
                    if (upper == FInvalidFileNameChars[i])
                    {
                        result = true;
                        break;
                    }
                    i++;
                }
                while (i != stop);
            }
            return result;
        }

        /// <summary>
        /// Decodes one escape whose hex digits start at the 1-based position idx. It reads up to
        /// eight digits, which is four bytes, the longest UTF-8 sequence for one char. It returns 0
        /// on success, with escapedChar set and idx moved. On failure it returns idx, which is at
        /// least 1, leaves idx unchanged and leaves escapedChar as '\0'.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4)]
        private static int ExtractEscapedFileNameChar(TCommon.o Self, string fileName, int fileNameLength, ref int idx, out char escapedChar)
        {
            int byteIdx;
            int stop;
            bool goToLabel;
            int byteLength;
            // Four bytes are enough, because byteLength starts at 8 digits and is halved to at
            // most 4 bytes before anything is stored.
            byte[] hexBytes = new byte[4];

            escapedChar = '\0';
            int result = 0;
            byteLength = 8;
            // Near the end of the name, the digit count is cut to the remaining length and rounded
            // down to even. For example, 3 digits left gives 1 byte.
            if (checked(idx + byteLength - 1) > fileNameLength)
            {
                byteLength = checked(fileNameLength - idx + 1);
                if (byteLength % 2 == 1) byteLength = checked(byteLength - 1);
            }
            // From here on, byteLength counts bytes, not hex digits.
            byteLength = checked(byteLength / 2);
            // This is reached when no complete digit pair remains after the '$', for example when
            // the '$' is the last character.
            if (byteLength == 0)
            {
                result = idx;
            }
            else
            {
                int i = 0;
                stop = checked(byteLength - 1);
                if (i <= stop)
                {
                    stop++;
                    do
                    {
                        // byteIdx is 1-based like idx, which is why each string index below
                        // subtracts one.
                        byteIdx = checked(idx + i * 2);
                        if (IsHexDigit(Self, fileName[byteIdx - 1]))
                        {
                            if (IsHexDigit(Self, fileName[checked(byteIdx + 1) - 1]))
                            {
                                hexBytes[i] = HexToByte(Self, fileName, byteIdx);
                                goToLabel = false;
                            }
                            else
                            {
                                goToLabel = true;
                            }
                        }
                        else
                        {
                            goToLabel = true;
                        }
                        if (goToLabel)
                        {
                            // Reading stops at the first pair that is not hex. Only the bytes
                            // before it are decoded.
                            byteLength = i;
                            break;
                        }
                        i++;
                    }
                    while (i != stop);
                }
                if (byteLength == 0)
                {
                    result = idx;
                }
                else
                {
                    // Only the bytes actually read are decoded, and only the first resulting char
                    // is kept.
                    char[] chs = System.Text.Encoding.UTF8.GetChars(hexBytes, 0, byteLength);
                    // An empty result counts as a failure, and idx is returned as the error
                    // position.
                    if ((chs != null ? chs.Length : 0) == 0)
                    {
                        result = idx;
                    }
                    else
                    {
                        escapedChar = chs[0];
                        // Greedy reading may pick up literal hex text after the escape, for
                        // example "$41FF" reads two bytes. This line shortens the step to the byte
                        // count of the first char alone, so the following characters are handled
                        // as literal text again.
                        if (byteLength > 1) byteLength = checked(System.Text.Encoding.UTF8.GetByteCount(chs, 0, 1));
                        // The minus one leaves idx on the last digit used, because the caller's
                        // loop adds one.
                        idx = checked(idx + byteLength * 2 - 1);
                    }
                }
            }
            return result;
        }



        [System.ComponentModel.Browsable(false)]
        public static string ProgramFileName { get => FProgramFileName; }
        [System.ComponentModel.Browsable(false)]
        public static string ProgramFilePath { get => FProgramFilePath; }
        [System.ComponentModel.Browsable(false)]
        public static string ProgramFileFolder { get => FProgramFileFolder; }
        [System.ComponentModel.Browsable(false)]
        public static string ApplicationDataFolder { get => FApplicationDataFolder; }
        [System.ComponentModel.Browsable(false)]
        public static string VersionString { get => FVersionString; }
        [System.ComponentModel.Browsable(false)]
        public static string ColorSchemaFolder { get => FColorSchemaFolder; }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders, so the Torlanor and
        /// FTEditor folders appear on the first call as well.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4)]
        public static void EnsureColorSchemaFolderExists(TCommon.o Self)
        {
            if (!System.IO.Directory.Exists(FColorSchemaFolder))
            {
                System.IO.Directory.CreateDirectory(FColorSchemaFolder);
            }
        }

        /// <summary>
        /// The output always starts with '#', which TrySafeFileNameDecode requires. A null or empty
        /// value gives "#". Characters that are not in the list are copied unchanged. For example,
        /// "a/b" becomes "#a$2Fb", because '/' is the single UTF-8 byte 0x2F.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4)]
        public static string SafeFileNameEncode(TCommon.o Self, string value)
        {
            int stop;
            System.Text.StringBuilder sb;
            int I;
            // This one-element buffer is reused for every escaped character, so UTF8.GetBytes sees
            // exactly one UTF-16 unit each time.
            char[] src = new char[1];

            // 512 is only the starting capacity. The builder grows for longer names.
            sb = new System.Text.StringBuilder(512);
            sb.Append('#');
            int stop2 = value?.Length ?? 0;
            I = 1;
            if (I <= stop2)
            {
                stop2++;
                do
                {
                    if (!IsInvalidFileNameChar(Self, value[I - 1]))
                    {
                        sb.Append(value[I - 1]);
                    }
                    else
                    {
                        // Only one UTF-16 unit is encoded at a time, so each half of a surrogate
                        // pair is encoded separately.
                        src[0] = value[I - 1];
                        byte[] Data = System.Text.Encoding.UTF8.GetBytes(src);
                        sb.Append('$');
                        int i = 0;
                        stop = (Data != null ? Data.Length : 0) - 1;
                        if (i <= stop)
                        {
                            stop++;
                            do
                            {
                                // X2 always gives two upper-case digits per byte, which is the
                                // pair width the decoder reads.
                                string N = Data[i].ToString("X2", CultureInfo.InvariantCulture);
                                sb.Append(N);
                                i++;
                            }
                            while (i != stop);
                        }
                    }
                    I++;
                }
                while (I != stop2);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns 0 and sets decodedValue on success. Returns 1 when fileName is null, empty or
        /// lacks the leading '#'. Otherwise it returns the 1-based position of the first digit
        /// after the '$' that failed, and decodedValue stays null. Example: "#a$2F" decodes to
        /// "a/", while "#a$zz" returns 4, since position 4 holds 'z'.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4)]
        public static int TrySafeFileNameDecode(TCommon.o Self, string fileName, out string decodedValue)
        {
            decodedValue = null;
            int fileNameLength = fileName?.Length ?? 0;
            int result;
            int i;
            // fileName[0] is read only when the string is non-empty, because IsNullOrEmpty
            // short-circuits first.
            if (string.IsNullOrEmpty(fileName) || fileName[0] != '#')
            {
                result = 1;
            }
            else
            {
                result = 0;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Position 1 holds the '#', so decoding starts at 1-based position 2. For "#", the
                // loop never runs and the result is an empty string with code 0.
                i = 2;
                if (i <= fileNameLength) do
                    {
                        if (fileName[i - 1] != '$')
                        {
                            sb.Append(fileName[i - 1]);
                        }
                        else
                        {
                            char escapedChar;
                            // Skips past the '$' so the extractor starts on the first hex digit.
                            i = checked(i + 1);
                            // On success the extractor leaves i on the last digit it used, and the
                            // increment after this block moves past it. A '$' at the very end of
                            // the name yields a failure, because no digits remain.
                            result = ExtractEscapedFileNameChar(Self, fileName, fileNameLength, ref i, out escapedChar);
                            if (result == 0)
                            {
                                sb.Append(escapedChar);
                            }
                            else
                            {
                                break;
                            }
                        }
                        i = checked(i + 1);
                    }
                    while (i <= fileNameLength);
                if (result == 0)
                {
                    decodedValue = sb.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Class reference of TCommon; fm is its one instance, handed as Self to the class
        /// methods above.
        /// </summary>
        public class o : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public static readonly TCommon.o fm = new TCommon.o();

            public o()
            {
                FInstanceTypeHandle = typeof(TCommon).TypeHandle;
            }
        }

        /// <summary>
        /// These members forward to Borland.Delphi.TObjectHelper with this or Self and hold no
        /// logic of their own.
        /// </summary>
        public void Free() => Borland.Delphi.TObjectHelper.Free(this);
        
        [return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.__na21253d601aa31a4612b438b))]
        public Borland.Delphi.__na21253d601aa31a4612b438b ClassType() => Borland.Delphi.TObjectHelper.ClassType(this);
        
        [Borland.Delphi.TMethodAttribute(4)]
        public static string ClassName(TCommon.o Self) => Borland.Delphi.TObjectHelper.ClassName(Self);
        
        [Borland.Delphi.TMethodAttribute(4)]
        public static bool ClassNameIs(TCommon.o Self, 
                                       [System.Runtime.InteropServices.In()] string Name) => Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        
        [Borland.Delphi.TMethodAttribute(4)]
        [return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.__na21253d601aa31a4612b438b))]
        public static Borland.Delphi.__na21253d601aa31a4612b438b ClassParent(TCommon.o Self) => Borland.Delphi.TObjectHelper.ClassParent(Self);
        
        [Borland.Delphi.TMethodAttribute(4)]
        public static System.Type ClassInfo(TCommon.o Self) => Borland.Delphi.TObjectHelper.ClassInfo(Self);
        
        [Borland.Delphi.TMethodAttribute(4)]
        public static bool InheritsFrom(TCommon.o Self, 
                                        Borland.Delphi.__na21253d601aa31a4612b438b AClass) => Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        [Borland.Delphi.TMethodAttribute(4)]
        public static System.Reflection.MemberInfo MethodAddress(TCommon.o Self, [System.Runtime.InteropServices.In()] string AName) => Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        
        [Borland.Delphi.TMethodAttribute(4)]
        public static string MethodName(TCommon.o Self, System.Reflection.MemberInfo ACode) => Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        
        public object FieldAddress([System.Runtime.InteropServices.In()] string AName) => Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        
        public void Dispatch(ref object Message) => Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
    }
}
