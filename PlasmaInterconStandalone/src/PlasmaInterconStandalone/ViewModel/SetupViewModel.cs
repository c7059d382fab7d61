/*
 * Keeps fifteen editable colors as six-digit hex strings and mirrors each one into a
 * SolidColorBrush property inherited from MainViewModel, so the text form and the brush stay in
 * step. Setting a hex property parses it into its brush and raises a change notification. A pick
 * from the color dialog runs through GetColorCommand to GetColor_Click, which assigns the brush
 * and then the hex property, whose setter builds the brush again from the hex text.
 * GetHexCodeFromParameter and GetColor_Click use the same string keys: the key decides which color
 * seeds the dialog and which color the result is written back to.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using PlasmaInterconStandalone.Commands;
using ColorPicker;

namespace PlasmaInterconStandalone.ViewModel
{
	/// <summary>
	/// View model for the color setup screen; the brushes it writes, OnPropertyChanged and
	/// CanExecuteCommand all come from MainViewModel.
	/// </summary>
	class SetupViewModel : MainViewModel
    {
        /// <summary>
        /// Defaults are hex digits with no leading '#' and no alpha pair. The initializers write
        /// the fields directly and bypass the setters, so this class builds no brush from these
        /// defaults.
        /// </summary>
        private string _backColor = "071f31";
        private string _headlineColor = "fff200";
        private string _bodyColor = "ffffff";

        private string _graphBackColor = "000000";
        private string _graphTHCOnColor = "fff200";
        private string _graphTHCOffColor = "00aeef";
        private string _graphCrossHairColor = "ff0000";
        private string _graphRapidColor = "d2232a";

        private string _funcBackColor = "071f31";
        private string _funcBordColor = "f9f07b";

        private string _graphScalesColor = "ffffff";
        private string _divLinesColor = "b1c0c9";
        private string _highlightColor = "f9f07b";
        private string _graphHighlightColor = "0099ff";
        private string _graphHoverColor = "ffffff";
        /// <summary>
        /// All fifteen hex properties follow the pattern shown here; only the field, the brush and
        /// the notified name differ. This one is written back by the "DivLine" key, which lacks the
        /// trailing 's' of the property name.
        /// </summary>
        public string DivLinesColor
        {
            // The getter lowercases only the returned copy, so the field keeps whatever case it
            // was given. The picker path stores uppercase text such as "B1C0C9", and this getter
            // reads it back as "b1c0c9".
            get { return _divLinesColor.ToLower(); }
            set
            {
                // The field is assigned before parsing. If ColorConverter cannot parse the text
                // and throws, the new text stays stored while the brush and the notification are
                // skipped.
                _divLinesColor = value;
                // Text that already starts with '#' is stored and announced, but the brush is left
                // as it was. The getter then returns the text with its '#'.
                if (!value.StartsWith("#"))
                {
                    // A '#' is prefixed so ColorConverter reads the digits as a hex color. For
                    // example, "b1c0c9" becomes "#b1c0c9", an opaque color with R=0xB1, G=0xC0 and
                    // B=0xC9. Six digits carry no alpha, so the brush built here is always fully
                    // opaque.
                    DivLines = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                // The notification is raised under the hex property's own name; the brush assigned
                // above has a different name.
                OnPropertyChanged("DivLinesColor");
            }
        }
        /// <summary>
        /// Written back by the "FuncBack" key; its brush is FunctionBlueColor.
        /// </summary>
        public string FuncBackColor
        {
            get { return _funcBackColor.ToLower(); }
            set
            {
                _funcBackColor = value;
                if (!value.StartsWith("#"))
                {
                    FunctionBlueColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("FuncBackColor");
            }
        }
        /// <summary>
        /// Written back by the "FuncBord" key; its brush is FunctionBorderColor.
        /// </summary>
        public string FuncBordColor
        {
            get { return _funcBordColor.ToLower(); }
            set
            {
                _funcBordColor = value;
                if (!value.StartsWith("#"))
                {
                    FunctionBorderColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("FuncBordColor");
            }
        }
        /// <summary>
        /// Written back by the "Background" key; its brush is centroidBlueColor, not a property
        /// named after the background.
        /// </summary>
        public string BackColor
        {
            get { return _backColor.ToLower(); }
            set
            {
                _backColor = value;
                if (!value.StartsWith("#"))
                {
                    centroidBlueColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("BackColor");
            }
        }
        /// <summary>
        /// Written back by the "Headline" key; its brush is centroidYellowColor.
        /// </summary>
        public string HeadlineColor
        {
            get { return _headlineColor.ToLower(); }
            set
            {
                _headlineColor = value;
                if (!value.StartsWith("#"))
                {
                    centroidYellowColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("HeadlineColor");
            }
        }
        /// <summary>
        /// Written back by the "BodyText" key; its brush is centroidWhiteColor.
        /// </summary>
        public string BodyColor
        {
            get { return _bodyColor.ToLower(); }
            set
            {
                _bodyColor = value;
                if (!value.StartsWith("#"))
                {
                    centroidWhiteColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("BodyColor");
            }
        }

        /// <summary>
        /// Graph colors from here to the end each feed a brush named after the property minus its
        /// "Color" suffix.
        /// </summary>
        public string GraphBackColor
        {
            get { return _graphBackColor.ToLower(); }
            set
            {
                _graphBackColor = value;
                if (!value.StartsWith("#"))
                {
                    GraphBack = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("GraphBackColor");
            }
        }
        public string GraphTHCOnColor
        {
            get { return _graphTHCOnColor.ToLower(); }
            set
            {
                _graphTHCOnColor = value;
                if (!value.StartsWith("#"))
                {
                    GraphTHCOn = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("GraphTHCOnColor");
            }
        }
        public string GraphTHCOffColor
        {
            get { return _graphTHCOffColor.ToLower(); }
            set
            {
                _graphTHCOffColor = value;
                if (!value.StartsWith("#"))
                {
                    GraphTHCOff = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("GraphTHCOffColor");
            }
        }
        public string GraphCrossHairColor
        {
            get { return _graphCrossHairColor.ToLower(); }
            set
            {
                _graphCrossHairColor = value;
                if (!value.StartsWith("#"))
                {
                    GraphCrossHair = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("GraphCrossHairColor");
            }
        }
        public string GraphRapidColor
        {
            get { return _graphRapidColor.ToLower(); }
            set
            {
                _graphRapidColor = value;
                if (!value.StartsWith("#"))
                {
                    GraphRapid = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("GraphRapidColor");
            }
        }
        public string GraphScalesColor
        {
            get { return _graphScalesColor.ToLower(); }
            set
            {
                _graphScalesColor = value;
                if (!value.StartsWith("#"))
                {
                    GraphScales = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("GraphScalesColor");
            }
        }

        public string HighlightColor
        {
            get { return _highlightColor.ToLower(); }
            set
            {
                _highlightColor = value;
                if (!value.StartsWith("#"))
                {
                    Highlight = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("HighlightColor");
            }
        }

        public string GraphHighlightColor
        {
            get { return _graphHighlightColor.ToLower(); }
            set
            {
                _graphHighlightColor = value;
                if (!value.StartsWith("#"))
                {
                    GraphHighlight = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("GraphHighlightColor");
            }
        }

        public string GraphHoverColor
        {
            get { return _graphHoverColor.ToLower(); }
            set
            {
                _graphHoverColor = value;
                if (!value.StartsWith("#"))
                {
                    GraphHover = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#" + value));
                }
                OnPropertyChanged("GraphHoverColor");
            }
        }

        private ICommand _getColorCommand;
        /// <summary>
        /// The RelayCommand is created on the first read and cached, so every binding shares one
        /// instance. Its parameter is passed unchanged to GetColor_Click as the color key. Whether
        /// it can run is left to CanExecuteCommand.
        /// </summary>
        public ICommand GetColorCommand
        {
            get
            {
                if (_getColorCommand == null)
                {
                    _getColorCommand = new RelayCommand(
                        param => GetColor_Click(param),
                        param => CanExecuteCommand()
                    );
                }
                return _getColorCommand;
            }
        }
        /// <summary>
        /// The parameter must be non-null, because ToString() is called on it. A key that matches
        /// no branch still opens the dialog, seeded with "000000", but accepting the dialog then
        /// changes nothing.
        /// </summary>
        private void GetColor_Click(object parameters)
        {
            // The dialog is first created with "000000", and its starting color is then replaced
            // by the current value of the color being edited.
            ColorDialog colorDialog = new ColorDialog("000000");
            // The key text is looked up through GetHexCodeFromParameter. The getters return
            // lowercase digits without '#', assuming the stored text has no '#'.
            colorDialog.SetStartingHexcode(GetHexCodeFromParameter(parameters.ToString()));
            // The dialog is placed at a fixed position of 700, 72.
            colorDialog.SetStartingPosition(700, 72);
            colorDialog.ShowDialog();

            // DialogResult is read only after ShowDialog returns, and .Value requires it to be
            // set; the color is written back only when it is true.
            if (colorDialog.DialogResult.Value)
            {
                // The keys here must match the cases in GetHexCodeFromParameter exactly, including
                // case. A key added to one method but not the other would seed or save the wrong
                // color.
                if (parameters.ToString().Equals("Background"))
                {
                    // This brush keeps the picked alpha. The setter on the next line replaces it
                    // with an opaque brush built from the hex text.
                    centroidBlueColor = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    // Color.ToString() gives "#AARRGGBB", for example "#FF071F31". Substring(3, 9
                    // - 3) drops the '#' and the alpha pair, leaving "071F31". Because the result
                    // has no '#', the setter parses it and rebuilds the brush.
                    BackColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("Headline"))
                {
                    centroidYellowColor = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    HeadlineColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("BodyText"))
                {
                    centroidWhiteColor = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    BodyColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("GraphBack"))
                {
                    GraphBack = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    GraphBackColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("GraphTHCOn"))
                {
                    GraphTHCOn = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    GraphTHCOnColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("GraphTHCOff"))
                {
                    GraphTHCOff = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    GraphTHCOffColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("GraphCrossHair"))
                {
                    GraphCrossHair = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    GraphCrossHairColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("GraphRapid"))
                {
                    GraphRapid = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    GraphRapidColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("FuncBack"))
                {
                    FunctionBlueColor = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    FuncBackColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("FuncBord"))
                {
                    FunctionBorderColor = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    FuncBordColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("GraphScales"))
                {
                    GraphScales = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    GraphScalesColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("DivLine"))
                {
                    DivLines = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    DivLinesColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("Highlight"))
                {
                    Highlight = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    HighlightColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("GraphHighlight"))
                {
                    GraphHighlight = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    GraphHighlightColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }
                else if (parameters.ToString().Equals("GraphHover"))
                {
                    GraphHover = new SolidColorBrush(colorDialog.colorPicker.SelectedColor);
                    // The final key; every branch repeats the brush-then-hex assignment order of
                    // the first one.
                    GraphHoverColor = colorDialog.colorPicker.SelectedColor.ToString().Substring(3, colorDialog.colorPicker.SelectedColor.ToString().Length - 3);
                }

            }

        }
        /// <summary>
        /// Maps a dialog key to the current lowercase hex text of the matching property. The lookup
        /// is case-sensitive.
        /// </summary>
        private string GetHexCodeFromParameter(string parameter)
        {
            switch (parameter)
            {
                case "Background":
                    return BackColor;

                case "Headline":
                    return HeadlineColor;

                case "BodyText":
                    return BodyColor;

                case "GraphBack":
                    return GraphBackColor;

                case "GraphTHCOn":
                    return GraphTHCOnColor;

                case "GraphTHCOff":
                    return GraphTHCOffColor;

                case "GraphCrossHair":
                    return GraphCrossHairColor;

                case "GraphRapid":
                    return GraphRapidColor;

                case "FuncBack":
                    return FuncBackColor;

                case "FuncBord":
                    return FuncBordColor;

                case "GraphScales":
                    return GraphScalesColor;

                case "DivLine":
                    // "DivLine" is singular here and in GetColor_Click, even though the property
                    // is DivLinesColor.
                    return DivLinesColor;

                case "Highlight":
                    return HighlightColor;

                case "GraphHighlight":
                    return GraphHighlightColor;

                case "GraphHover":
                    return GraphHoverColor;

                // Unknown keys, including keys that differ only in case, fall back to "000000",
                // which is the same value used to create the dialog.
                default:
                    return "000000";
            }
        }

	}
}
