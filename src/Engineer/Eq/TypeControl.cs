/*
 * A combo box that shows and edits the type of one bound filter, keeping the two in step in both
 * directions. Bind detaches from any earlier filter, fills the items on first use according to
 * whether the filter is a Filter or a CrossOverFilter, subscribes to its PropertyChanged and
 * selects the current type. A user's choice goes through TypeChanged, which maps the item text to
 * a FilterType, writes it and recalculates the spectrum. A change made on the filter side comes
 * back through FilterChanged to UpdateFromFilter. The filter reference is held until Dispose
 * unhooks it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

using Engineer.Data;
using Engineer.Data.OutputData;
using BaseFilter = Engineer.Data.OutputData.BaseFilter;

namespace Engineer.Eq {
    internal class TypeControl : ComboBox {
        Data.OutputData.BaseFilter filter;
        /// <summary>
        /// Both TypeChanged and UpdateFromFilter map by exact text, so each name here must match
        /// their case labels; a name changed only here falls to the default branches.
        /// </summary>
        string[] filterNames = {"Bypass", "Bell", "Low shelf", "High shelf", "Band pass", "Band reject", "Allpass"};


        public TypeControl() {
            // Removing before adding keeps exactly one subscription of TypeChanged.
            SelectedIndexChanged -= TypeChanged;
            SelectedIndexChanged += TypeChanged;

        }

        public void Bind(ref Data.OutputData.BaseFilter f) {
            // Unhooking the previous filter stops its later changes from moving this control.
            if (filter != null) {
                filter.PropertyChanged -= FilterChanged;
            }
            filter = f;

            // Items are filled only while the list is empty, so a later Bind keeps whatever list
            // the first bind produced.
            if (f is Filter && Items.Count == 0) {
                Items.AddRange(filterNames);
            }
            if (f is CrossOverFilter && Items.Count == 0) {
                Items.AddRange(Torvora.Engineer.Constants.CrossOverNames);
            }
            f.PropertyChanged += FilterChanged;
            UpdateFromFilter();
        }

        #region Events
        void TypeChanged(object sender, EventArgs e) {
            // Mono raises SelectedIndexChanged while UpdateFromFilter clears the selection; no
            // selection is no choice, so nothing is written back.
            if (filter == null || SelectedIndex < 0) return;
            // Bypass is what gets written when the filter is neither exactly a Filter nor exactly
            // a CrossOverFilter.
            var newValue = Torvora.Engineer.FilterType.Bypass;

            string str = (string)SelectedItem;
            // This is an exact type test, unlike the is checks in Bind, so a subclass of Filter
            // matches neither branch here.
            if (filter.GetType() == typeof(Filter)) {
                
                switch (str) {
                    case "Bypass":
                        newValue = Torvora.Engineer.FilterType.Bypass;
                        break;
                    case "Bell":
                        newValue = Torvora.Engineer.FilterType.Bell;
                        break;
                    case "Low shelf":
                        newValue = Torvora.Engineer.FilterType.LowShelf;
                        break;
                    case "High shelf":
                        newValue = Torvora.Engineer.FilterType.HighShelf;
                        break;
                    case "Band pass":
                        newValue = Torvora.Engineer.FilterType.BandPass;
                        break;
                    case "Band reject":
                        newValue = Torvora.Engineer.FilterType.BandReject;
                        break;
                    case "Allpass":
                        newValue = Torvora.Engineer.FilterType.AllPass;
                        break;
                    default:
                        newValue = Torvora.Engineer.FilterType.Bypass;
                        break;
                }
            }
            if (filter.GetType() == typeof(CrossOverFilter)) {
                switch (str) {
                    case "Bessel":
                        newValue = Torvora.Engineer.FilterType.Bessel;
                        break;
                    case "Butterworth":
                        newValue = Torvora.Engineer.FilterType.Butterworth;
                        break;
                    case "Linkwitz-Riley":
                        newValue = Torvora.Engineer.FilterType.LinkwitzRiley;
                        break;
                    default:
                        newValue = Torvora.Engineer.FilterType.Bypass;
                        break;
                }
            }

            filter.FilterType.Value = newValue;
            // The spectrum is recalculated right after the write so that it reflects the new type.
            filter.RecalcSpectrum();
        }


        /// <summary>
        /// Only a FilterType change from the bound filter refreshes the box. Changes from any other
        /// sender, or to other properties, are ignored.
        /// </summary>
        void FilterChanged(object sender, PropertyChangedEventArgs e) {
            if (sender == filter) {
                if (e.PropertyName == "FilterType") {
                    if (InvokeRequired) {
                        // Invoke blocks the raising thread until the UI thread has refreshed the
                        // selection, and the return keeps the refresh from also running on the
                        // wrong thread.
                        Invoke(new MethodInvoker(UpdateFromFilter));
                        return;
                    }
                    UpdateFromFilter();
                }
            }
        }
        #endregion
        
       
       

        #region Properties

        /// <summary>
        /// Both sides are object, so != compares references, and the base setter is called only for
        /// a different instance.
        /// </summary>
        public new object SelectedItem {
            get { return base.SelectedItem; }
            set {
                if (base.SelectedItem != value)
                    base.SelectedItem = value;
            }
        }
        #endregion
        #region Methods
        void UpdateFromFilter() {
            // Any exception, including the one from a null filter before the first Bind, is
            // discarded and leaves the selection as it was.
            try {
                SelectedItem = string.Empty;

                if (filter.GetType() == typeof(Filter)) {
                    var type = filter.FilterType.Value;
                    switch (type) {
                        case Torvora.Engineer.FilterType.Bypass:
                            SelectedItem = "Bypass";
                            break;
                        case Torvora.Engineer.FilterType.Bell:
                            SelectedItem = "Bell";
                            break;
                        case Torvora.Engineer.FilterType.LowShelf:
                            SelectedItem = "Low shelf";
                            break;
                        case Torvora.Engineer.FilterType.HighShelf:
                            SelectedItem = "High shelf";
                            break;
                        case Torvora.Engineer.FilterType.BandReject:
                            SelectedItem = "Band reject";
                            break;
                        case Torvora.Engineer.FilterType.BandPass:
                            SelectedItem = "Band pass";
                            break;
                        case Torvora.Engineer.FilterType.AllPass:
                            SelectedItem = "Allpass";
                            break;
                        default:
                            // A selection that changes the index raises SelectedIndexChanged, so
                            // TypeChanged writes the mapped type back and recalculates. For an
                            // unlisted type, that write replaces the type with Bell.
                            SelectedItem = "Bell";
                            break;
                    }
                }
                if (filter.GetType() == typeof(CrossOverFilter)) {
                    switch (filter.FilterType.Value) {
                        case Torvora.Engineer.FilterType.Butterworth:
                            SelectedItem = "Butterworth";
                            break;
                        case Torvora.Engineer.FilterType.Bessel:
                            SelectedItem = "Bessel";
                            break;
                        case Torvora.Engineer.FilterType.LinkwitzRiley:
                            SelectedItem = "Linkwitz-Riley";
                            break;
                        default:
                            // On a crossover filter this selects Bypass, which must then be among
                            // the crossover names to show.
                            SelectedItem = "Bypass";
                            break;
                    }
                }
            } catch (Exception) {
            }
        }
        #endregion
        /// <summary>
        /// Marking every key press handled, without calling the base, keeps typed characters from
        /// changing the box, so a type can only be picked from the list.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e) {
            e.Handled = true;
        }

        /// <summary>
        /// The filter outlives the control, so it lets go of it here.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && filter != null) {
                filter.PropertyChanged -= FilterChanged;
            }
            base.Dispose(disposing);
        }

    }
}
