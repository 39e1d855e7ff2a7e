/*
 * Builds a rich edit CHARFORMAT2 record from colors and font styles, then sends it to a TRichEdit
 * to format the current selection. The constructor fixes the record size and mask, the setters
 * change dwEffects bits and the color members, and Save sends the record. Settings build up across
 * setter calls, so one instance can be adjusted and saved repeatedly.
 */
namespace Torlanor.FTEditor {
    
    
    [global::Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.TextViewFrame")]
    public class TTextAttributes2 {
        
        private global::Borland.Vcl.CHARFORMAT2 FFormat;
        
        /// <summary>
        /// cbSize is set to the marshalled size of CHARFORMAT2, the size field of the record sent
        /// in Save. dwMask keeps the same fixed value for the whole life of the instance.
        /// </summary>
        public TTextAttributes2() {
            FFormat.cbSize = ((uint)(global::System.Runtime.InteropServices.Marshal.SizeOf(typeof(global::Borland.Vcl.CHARFORMAT2))));
            FFormat.dwMask = 1140850703;
        }
        
        /// <summary>
        /// clWindow sets a flag bit in dwEffects and leaves crBackColor untouched. Any other color
        /// clears that bit and stores the RGB from ColorToRGB, which also turns system colors into
        /// plain RGB.
        /// </summary>
        public void SetBackgroundColor([global::System.Runtime.InteropServices.In] global::Borland.Vcl.TColor Value) {
            if ((Value == global::Borland.Vcl.TColor.clWindow)) {
                FFormat.dwEffects = (FFormat.dwEffects 
                            | 67108864);
            }
            else {
                FFormat.dwEffects = (FFormat.dwEffects 
                            & (~67108864u));
                FFormat.crBackColor = ((uint)(global::Borland.Vcl.Units.Graphics.ColorToRGB(Value)));
            }
        }
        
        /// <summary>
        /// clWindowText sets a flag bit in dwEffects and keeps the old crTextColor. Any other color
        /// clears that bit and stores its RGB value.
        /// </summary>
        public void SetFontColor([global::System.Runtime.InteropServices.In] global::Borland.Vcl.TColor Value) {
            if ((Value == global::Borland.Vcl.TColor.clWindowText)) {
                FFormat.dwEffects = (FFormat.dwEffects 
                            | 1073741824);
            }
            else {
                FFormat.dwEffects = (FFormat.dwEffects 
                            & (~1073741824u));
                FFormat.crTextColor = ((uint)(global::Borland.Vcl.Units.Graphics.ColorToRGB(Value)));
            }
        }
        
        /// <summary>
        /// Copies each of the four low bits of the style set into the same bit of dwEffects, both
        /// setting and clearing, so styles from an earlier call do not linger. A value of 5 sets
        /// bits 1 and 4 and clears 2 and 8, while higher bits such as the color flags are left
        /// untouched.
        /// </summary>
        public void SetFontStyles([global::System.Runtime.InteropServices.In] global::Borland.Vcl.TFontStyles Value) {
            if (((((int)(Value)) & 1) != 0)) {
                FFormat.dwEffects = (FFormat.dwEffects 
                            | 1);
            }
            else {
                FFormat.dwEffects = (FFormat.dwEffects 
                            & (~1u));
            }
            if (((((int)(Value)) & 2) != 0)) {
                FFormat.dwEffects = (FFormat.dwEffects 
                            | 2);
            }
            else {
                FFormat.dwEffects = (FFormat.dwEffects 
                            & (~2u));
            }
            if (((((int)(Value)) & 4) != 0)) {
                FFormat.dwEffects = (FFormat.dwEffects 
                            | 4);
            }
            else {
                FFormat.dwEffects = (FFormat.dwEffects 
                            & (~4u));
            }
            if (((((int)(Value)) & 8) != 0)) {
                FFormat.dwEffects = (FFormat.dwEffects 
                            | 8);
            }
            else {
                FFormat.dwEffects = (FFormat.dwEffects 
                            & (~8u));
            }
        }
        
        /// <summary>
        /// Sends EM_SETCHARFORMAT with SCF_SELECTION, so the caller must select the target range
        /// first. Without an allocated window handle the call does nothing.
        /// </summary>
        public void Save(global::Borland.Vcl.TRichEdit richEdit) {
            const int SCF_SELECTION = 1;
            if (richEdit.HandleAllocated()) {
                global::Borland.Vcl.Units.Messages.SendStructMessage(richEdit.Handle, global::Borland.Vcl.Units.Messages.EM_SETCHARFORMAT, ((global::Borland.Vcl.THandle)(SCF_SELECTION)), FFormat);
            }
        }
    }
}
