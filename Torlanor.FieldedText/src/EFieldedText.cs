/*
 * Error type that carries a message and, optionally, a fielded-text error code and an inner
 * exception; each constructor passes its arguments unchanged to EFieldedTextBase, and the static
 * constructor first forces the Main unit's initialization.
 */
namespace Torlanor.FieldedText
{
    using global::System;
    
    
    [Borland.Delphi.TUnitNameAttribute(@"Torlanor.FieldedText.Main")]
    public class EFieldedText : EFieldedTextBase
    {
        
        static EFieldedText()
        {
            // Running Main's class constructor here makes its static setup finish before this type
            // is first used; the runtime runs it at most once.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.Main).TypeHandle);
        }
        
        public EFieldedText(string myMessage, Torlanor.FieldedText.TFieldedTextErrorCode myErrorCode, System.Exception innerException) : 
                base(myMessage, myErrorCode, innerException)
        {
        }
        
        /// <summary>
        /// Same as the three-argument form, but with no inner exception passed on.
        /// </summary>
        public EFieldedText(string myMessage, Torlanor.FieldedText.TFieldedTextErrorCode myErrorCode) : 
                base(myMessage, myErrorCode)
        {
        }
        
        public EFieldedText() : 
                base()
        {
        }
        
        public EFieldedText(string message) : 
                base(message)
        {
        }
        
        public EFieldedText(string message, System.Exception innerException) : 
                base(message, innerException)
        {
        }
    }
}
