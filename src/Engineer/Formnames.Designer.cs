namespace Engineer {
    /// <summary>
    ///   En strongly-typed ressursklass, for att söka etter lokaliserade strängar osv.
    /// </summary>
    // Den här klassen har skapats automatiskt av klassen StronglyTypedResourceBuilder
    // -klassen via ett verktyg som t.ex. ResGen eller Visual Studio.
    // För att lägga till eller ta bort en medlem, redigera .ResX-filen och kör sedan ResGen
    // igen med alternativet /str, eller skapa om VS-projektet.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Formnames {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Formnames() {
        }
        
        /// <summary>
        ///   Returnerar den cachade ResourceManager-instansen som används av den här klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Engineer.Formnames", typeof(Formnames).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Åsidosätter den aktuella tråden CurrentUICulture-egenskap för alla
        ///   resursuppslagningar med den här starkt angivna resursklassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "AggregateForm".
        /// </summary>
        internal static string AggregateForm {
            get {
                return ResourceManager.GetString("AggregateForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "BassCreatorForm".
        /// </summary>
        internal static string BassCreatorForm {
            get {
                return ResourceManager.GetString("BassCreatorForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "CrossoverForm".
        /// </summary>
        internal static string CrossoverForm {
            get {
                return ResourceManager.GetString("CrossoverForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "EngineerAdvanced".
        /// </summary>
        internal static string EngineerAdvanced {
            get {
                return ResourceManager.GetString("EngineerAdvanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "InputEqForm".
        /// </summary>
        internal static string InputEqForm {
            get {
                return ResourceManager.GetString("InputEqForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "MainForm".
        /// </summary>
        internal static string MainForm {
            get {
                return ResourceManager.GetString("MainForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "OutputEqForm".
        /// </summary>
        internal static string OutputEqForm {
            get {
                return ResourceManager.GetString("OutputEqForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "OutputForm".
        /// </summary>
        internal static string OutputForm {
            get {
                return ResourceManager.GetString("OutputForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "PresetForm".
        /// </summary>
        internal static string PresetForm {
            get {
                return ResourceManager.GetString("PresetForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "RoutingForm".
        /// </summary>
        internal static string RoutingForm {
            get {
                return ResourceManager.GetString("RoutingForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "SchedulerForm".
        /// </summary>
        internal static string SchedulerForm {
            get {
                return ResourceManager.GetString("SchedulerForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar "VuForm".
        /// </summary>
        internal static string VuForm {
            get {
                return ResourceManager.GetString("VuForm", resourceCulture);
            }
        }
    }
}
