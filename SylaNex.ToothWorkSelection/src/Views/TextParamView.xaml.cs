/*
 * Keeps the selection of a list box in step with the Value of a TextParamViewModel in both
 * directions. The view subscribes to PropertyChanged on the current view model and switches the
 * subscription when the DataContext changes. Model changes to Value reselect the matching item.
 * User selections are reduced to a single item and written back to Value. The flag
 * _selectionChangedFromCode stops the view's own selection edits from being read as user input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using SylaNex.ToothWorkSelection.ViewModels;

namespace SylaNex.ToothWorkSelection.Views {
    /// <summary>
    /// Interaction logic for TextParamView.xaml
    /// </summary>
    public partial class TextParamView : UserControl {
        /// <summary>
        /// Set only while SelectOnlyOneItem is changing the selection, so
        /// Selector_OnSelectionChanged ignores those changes.
        /// </summary>
        private bool _selectionChangedFromCode = false;
        /// <summary>
        /// The view model whose PropertyChanged is currently subscribed, kept so it can be
        /// unsubscribed later.
        /// </summary>
        private TextParamViewModel _currentViewModel;

        public TextParamView() {
            InitializeComponent();

            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        void OnLoaded(object sender, RoutedEventArgs e) {
            // The handler removes itself so it runs only once and is not repeated on later
            // reloads.
            Loaded -= OnLoaded;

            UpdateViewModelBindings();
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            UpdateViewModelBindings();
        }

        void UpdateViewModelBindings() {
            // The hard cast throws if DataContext is set to any non-null object that is not a
            // TextParamViewModel.
            var newVM = (TextParamViewModel)DataContext;
            // Both Loaded and DataContextChanged can arrive for the same view model, and this
            // check prevents a second subscription.
            if (newVM == _currentViewModel) return;

            if (_currentViewModel != null) {
                _currentViewModel.PropertyChanged -= OnPropertyChanged;
            }

            if (newVM != null) {
                newVM.PropertyChanged += OnPropertyChanged;
                UpdateSelectionFromModel();
            }

            _currentViewModel = newVM;
        }

        void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (e.PropertyName == "Value") {
                UpdateSelectionFromModel();
            }
        }

        void UpdateSelectionFromModel() {
            var param = DataContext as TextParamViewModel;
            if (param == null) return;

            SelectOnlyOneItem(param.Value);
        }

        /// <summary>
        /// With several items added at once, the last one wins, and all others are deselected so
        /// that only one item stays selected. An empty addition means that the user cleared the
        /// selection, so Value is set to null.
        /// </summary>
        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (!_selectionChangedFromCode) {
                if (DataContext is TextParamViewModel) {
                    if (e.AddedItems.Count>0) {
                        var selection = e.AddedItems[e.AddedItems.Count - 1];
                        SelectOnlyOneItem(selection);

                        ((TextParamViewModel)DataContext).Value = selection as AbstractTextParamValue;
                    } else {
                        ((TextParamViewModel)DataContext).Value = null;
                    }
                }
            }
        }

        private void SelectOnlyOneItem(Object selection) {
            _selectionChangedFromCode = true;
            // Iterates over a copy because removing from SelectedItems while enumerating it would
            // invalidate the enumeration.
            foreach (var o in new System.Collections.ArrayList(listBox.SelectedItems)) {
                if (o != selection) {
                    listBox.SelectedItems.Remove(o);
                }
            }
            if (!listBox.SelectedItems.Contains(selection)) {
                listBox.SelectedItems.Add(selection);
            };

            _selectionChangedFromCode = false;
        }
    }
}
