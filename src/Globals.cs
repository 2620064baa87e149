/*
 * Holds process-wide static references for the add-in: the PCP instance, the Office tools factory
 * and a ribbon collection. PCP and Factory behave as write-once slots, and Ribbons is built lazily
 * from the factory, so Factory must be assigned before Ribbons is first read.
 */
namespace PresentationControlPanel {
    using System;
    
    
    /// <summary>
    ///   Provides access to the globally-scoped objects that are exposed by Office
    ///   applications, and provides access to add-in scoped objects.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed partial class Globals {
        
        /// <summary>
        /// The private constructor means only the static members are used and the class is never
        /// instantiated.
        /// </summary>
        private Globals() {
        }
        
        internal static PCP PCP
        {
            get
            {
                return _PCP;
            }
            // Once a non-null value is stored, any further assignment throws
            // NotSupportedException; assigning null leaves the slot open for a later assignment.
            set
            {
                if ((_PCP == null))
                {
                    _PCP = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static Microsoft.Office.Tools.Factory Factory
        {
            get
            {
                return _factory;
            }
            // Same write-once rule as PCP: a second assignment after a non-null value throws.
            set
            {
                if ((_factory == null))
                {
                    _factory = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                // Built on first read and cached; if _factory is still null here, calling
                // GetRibbonFactory throws NullReferenceException.
                if ((_ThisRibbonCollection == null))
                {
                    _ThisRibbonCollection = new ThisRibbonCollection(_factory.GetRibbonFactory());
                }
                return _ThisRibbonCollection;
            }
        }
    }
}
