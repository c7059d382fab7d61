using System;
using System.Collections.Generic;
using System.Linq;

namespace PlasmaInterconStandalone.ViewModel
{
    /// <summary>
    /// The group menu: the name of the group at data[currEvent] and the settings its accept
    /// (GroupAcceptFunction) gives the group's events, which are the events up to its GroupEnd, or
    /// its sub-events while it is collapsed. Lines and arcs get the kerf offset and feed rate
    /// override, and the group's one lead-in on the first of them and one lead-out on the last;
    /// frames and imported (Unmodifiable) shapes get the cut direction and both leads, as
    /// GroupApplication tells. The menu opens with the values the group's events have now, so that
    /// accepting it unchanged changes nothing that the group does not already share.
    /// </summary>
    public class GroupMenuViewModel : MainViewModel
    {
        private string _groupNameScreen = "";
        private string _kerfOffScreen = "";
        private string _cutDirScreen = "";
        private string _groupApplicationScreen = "";
        private string _feedrateOverridePercentScreen = "";
        private string _firstEventLeadInTypeScreen = "";
        private string _firstEventLeadInDirScreen = "";
        private string _firstEventLeadInRadiusScreen = "";
        private string _lastEventLeadOutTypeScreen = "";
        private string _lastEventLeadOutDirScreen = "";
        private string _lastEventLeadOutRadiusScreen = "";
        private string _applyDXFSVGPresetsScreen = "";

        /// <summary>
        /// Reads the group at data[currEvent] and its events. The indexes found are indexes into
        /// data, or into the group's SubEvents while it is collapsed, as the accept uses them.
        /// </summary>
        public GroupMenuViewModel(MainViewModel context, List<Data> data, int currEvent)
        {
            Data group = data[currEvent];
            GroupNumber = group.GroupNumber;
            UID = group.UID;

            // The group's events, each with the index the accept reaches it by.
            List<Data> events;
            int firstIndex;
            if (group.Collapsed)
            {
                events = group.SubEvents;
                firstIndex = 0;
                GroupEndEventIndex = events.FindIndex(item => item.Type == Data.Shape.GroupEnd);
                if (GroupEndEventIndex == -1)
                {
                    GroupEndEventIndex = events.Count - 1;
                }
            }
            else
            {
                events = data;
                firstIndex = currEvent + 1;
                GroupEndEventIndex = data.FindIndex(firstIndex, item => item.Type == Data.Shape.GroupEnd);
                if (GroupEndEventIndex == -1)
                {
                    // Without its GroupEnd the group holds nothing; the accept then writes the
                    // end values on the group itself.
                    GroupEndEventIndex = currEvent;
                    firstIndex = currEvent;
                }
            }

            List<int> members = Enumerable.Range(firstIndex, Math.Max(0, GroupEndEventIndex - firstIndex)).ToList();
            List<int> simple = members.Where(index => events[index].Type == Data.Shape.Line || events[index].Type == Data.Shape.Arc).ToList();
            List<int> closed = members.Where(index => events[index].Type == Data.Shape.Circ || events[index].Type == Data.Shape.Rect || events[index].Type == Data.Shape.Unmodifiable).ToList();
            NumOfUnmodifiableEvents = members.Count(index => events[index].Type == Data.Shape.Unmodifiable);

            // Without lines or arcs the group's lead values land on its GroupEnd, which holds none.
            FirstEventWithLeadInIndex = simple.Count > 0 ? simple[0] : GroupEndEventIndex;
            LastSimpleEventIndex = simple.Count > 0 ? simple[simple.Count - 1] : GroupEndEventIndex;

            // The leads, the cut direction and the feed rate come from the events they are given
            // to: the first and last line or arc, or else the first frame or imported shape.
            Data leadIn = simple.Count > 0 ? events[simple[0]] : (closed.Count > 0 ? events[closed[0]] : null);
            Data leadOut = simple.Count > 0 ? events[simple[simple.Count - 1]] : leadIn;
            Data cut = closed.Count > 0 ? events[closed[0]] : null;
            Data feed = members.Select(index => events[index]).FirstOrDefault(item => item.Type == Data.Shape.Line || item.Type == Data.Shape.Arc || item.Type == Data.Shape.Circ || item.Type == Data.Shape.Rect);

            GroupNameScreen = group.GroupName;
            KerfOffScreen = group.KerfOff;
            CutDirScreen = cut != null ? cut.CutDir : "CW";
            GroupApplicationScreen = group.GroupApplication.ToString();
            FeedrateOverridePercentScreen = ScreenValue.Format(feed != null ? feed.FeedrateOverridePercentage : 100, 0);
            FirstEventLeadInTypeScreen = (leadIn != null ? leadIn.LeadInType : Constants.LeadType.None).ToString();
            FirstEventLeadInDirScreen = (leadIn != null ? leadIn.LeadInDir : Constants.Direction.Off).ToString();
            FirstEventLeadInRadiusScreen = ScreenValue.Format(leadIn != null ? leadIn.LeadInLengthOrRadius : 0, context.DecimalAccuracy);
            LastEventLeadOutTypeScreen = (leadOut != null ? leadOut.LeadInType : Constants.LeadType.None).ToString();
            LastEventLeadOutDirScreen = (leadOut != null ? leadOut.LeadInDir : Constants.Direction.Off).ToString();
            LastEventLeadOutRadiusScreen = ScreenValue.Format(leadOut != null ? leadOut.LeadOutLengthOrRadius : 0, context.DecimalAccuracy);

            // Imported shapes keep the DXF/SVG presets they were given on import.
            ApplyDXFSVGPresetsScreen = context.DXFApplyOnImport && NumOfUnmodifiableEvents > 0 ? "Yes" : "No";
        }

        /// <summary>
        /// The group's number, given when it was made.
        /// </summary>
        public int GroupNumber { get; set; }

        /// <summary>
        /// The group's name, which the start and end of the group share.
        /// </summary>
        public string GroupName { get; set; } = "";

        /// <summary>
        /// The group event's UID.
        /// </summary>
        public int UID { get; set; }

        /// <summary>
        /// The kerf offset side: Left, Right or Center.
        /// </summary>
        public string KerfOff { get; set; } = "Center";

        /// <summary>
        /// The cut direction of frames and imported shapes: CW or CCW.
        /// </summary>
        public string CutDir { get; set; } = "CW";

        /// <summary>
        /// Which of the group's events the settings are given to.
        /// </summary>
        public Constants.GroupApplications GroupApplication { get; set; }

        /// <summary>
        /// The feed rate override in percent.
        /// </summary>
        public double FeedrateOverridePercent { get; set; } = 100;

        /// <summary>
        /// The shape of the group's lead-in.
        /// </summary>
        public Constants.LeadType FirstEventLeadInType { get; set; }

        /// <summary>
        /// The side of the group's lead-in.
        /// </summary>
        public Constants.Direction FirstEventLeadInDir { get; set; }

        /// <summary>
        /// The length or radius of the group's lead-in.
        /// </summary>
        public double FirstEventLeadInRadius { get; set; }

        /// <summary>
        /// The shape of the group's lead-out.
        /// </summary>
        public Constants.LeadType LastEventLeadOutType { get; set; }

        /// <summary>
        /// The side of the group's lead-out.
        /// </summary>
        public Constants.Direction LastEventLeadOutDir { get; set; }

        /// <summary>
        /// The length or radius of the group's lead-out.
        /// </summary>
        public double LastEventLeadOutRadius { get; set; }

        /// <summary>
        /// When true, the accept gives imported shapes the DXF/SVG presets of the setup after the
        /// group's own values, cutting the last of them CW and the others CCW when the presets
        /// assign the kerf.
        /// </summary>
        public bool ApplyDXFSVGPresets { get; set; }

        /// <summary>
        /// The number of imported shapes in the group; the accept counts it down.
        /// </summary>
        public int NumOfUnmodifiableEvents { get; set; }

        /// <summary>
        /// The index of the first line or arc, which gets the group's lead-in.
        /// </summary>
        public int FirstEventWithLeadInIndex { get; set; }

        /// <summary>
        /// The index of the last line or arc, which gets the group's lead-out.
        /// </summary>
        public int LastSimpleEventIndex { get; set; }

        /// <summary>
        /// The index of the group's GroupEnd.
        /// </summary>
        public int GroupEndEventIndex { get; set; }

        /// <summary>
        /// The group's name.
        /// </summary>
        public string GroupNameScreen
        {
            get { return _groupNameScreen; }
            set
            {
                _groupNameScreen = value;
                GroupName = value ?? "";
                OnPropertyChanged("GroupNameScreen");
            }
        }

        /// <summary>
        /// Left, Right or Center; anything else keeps the side before.
        /// </summary>
        public string KerfOffScreen
        {
            get { return _kerfOffScreen; }
            set
            {
                _kerfOffScreen = value;
                string side = new[] { "Left", "Right", "Center" }.FirstOrDefault(item => string.Equals(item, value?.Trim(), StringComparison.OrdinalIgnoreCase));
                if (side != null)
                {
                    KerfOff = side;
                }
                OnPropertyChanged("KerfOffScreen");
            }
        }

        /// <summary>
        /// CW or CCW; anything else keeps the direction before.
        /// </summary>
        public string CutDirScreen
        {
            get { return _cutDirScreen; }
            set
            {
                _cutDirScreen = value;
                string direction = new[] { "CW", "CCW" }.FirstOrDefault(item => string.Equals(item, value?.Trim(), StringComparison.OrdinalIgnoreCase));
                if (direction != null)
                {
                    CutDir = direction;
                }
                OnPropertyChanged("CutDirScreen");
            }
        }

        /// <summary>
        /// All, GeneralGroups, Frames or DXFSVGImport; anything else keeps the choice before.
        /// </summary>
        public string GroupApplicationScreen
        {
            get { return _groupApplicationScreen; }
            set
            {
                _groupApplicationScreen = value;
                if (Enum.TryParse(value?.Trim(), true, out Constants.GroupApplications application) && Enum.IsDefined(typeof(Constants.GroupApplications), application))
                {
                    GroupApplication = application;
                }
                OnPropertyChanged("GroupApplicationScreen");
            }
        }

        /// <summary>
        /// The feed rate override in percent; text that is no number keeps the value before.
        /// </summary>
        public string FeedrateOverridePercentScreen
        {
            get { return _feedrateOverridePercentScreen; }
            set
            {
                _feedrateOverridePercentScreen = value;
                if (ScreenValue.TryParse(value, out double percent))
                {
                    FeedrateOverridePercent = percent;
                }
                OnPropertyChanged("FeedrateOverridePercentScreen");
            }
        }

        /// <summary>
        /// None, Arc, Tangential or Perpendicular.
        /// </summary>
        public string FirstEventLeadInTypeScreen
        {
            get { return _firstEventLeadInTypeScreen; }
            set
            {
                _firstEventLeadInTypeScreen = value;
                FirstEventLeadInType = Constants.StringToLeadType(value?.Trim());
                OnPropertyChanged("FirstEventLeadInTypeScreen");
            }
        }

        /// <summary>
        /// None, CW, CCW, Inside or Off; anything else keeps the side before.
        /// </summary>
        public string FirstEventLeadInDirScreen
        {
            get { return _firstEventLeadInDirScreen; }
            set
            {
                _firstEventLeadInDirScreen = value;
                if (TryReadDirection(value, out Constants.Direction direction))
                {
                    FirstEventLeadInDir = direction;
                }
                OnPropertyChanged("FirstEventLeadInDirScreen");
            }
        }

        /// <summary>
        /// The lead-in's length or radius; text that is no number keeps the value before.
        /// </summary>
        public string FirstEventLeadInRadiusScreen
        {
            get { return _firstEventLeadInRadiusScreen; }
            set
            {
                _firstEventLeadInRadiusScreen = value;
                if (ScreenValue.TryParse(value, out double radius))
                {
                    FirstEventLeadInRadius = radius;
                }
                OnPropertyChanged("FirstEventLeadInRadiusScreen");
            }
        }

        /// <summary>
        /// None, Arc, Tangential or Perpendicular.
        /// </summary>
        public string LastEventLeadOutTypeScreen
        {
            get { return _lastEventLeadOutTypeScreen; }
            set
            {
                _lastEventLeadOutTypeScreen = value;
                LastEventLeadOutType = Constants.StringToLeadType(value?.Trim());
                OnPropertyChanged("LastEventLeadOutTypeScreen");
            }
        }

        /// <summary>
        /// None, CW, CCW, Inside or Off; anything else keeps the side before.
        /// </summary>
        public string LastEventLeadOutDirScreen
        {
            get { return _lastEventLeadOutDirScreen; }
            set
            {
                _lastEventLeadOutDirScreen = value;
                if (TryReadDirection(value, out Constants.Direction direction))
                {
                    LastEventLeadOutDir = direction;
                }
                OnPropertyChanged("LastEventLeadOutDirScreen");
            }
        }

        /// <summary>
        /// The lead-out's length or radius; text that is no number keeps the value before.
        /// </summary>
        public string LastEventLeadOutRadiusScreen
        {
            get { return _lastEventLeadOutRadiusScreen; }
            set
            {
                _lastEventLeadOutRadiusScreen = value;
                if (ScreenValue.TryParse(value, out double radius))
                {
                    LastEventLeadOutRadius = radius;
                }
                OnPropertyChanged("LastEventLeadOutRadiusScreen");
            }
        }

        /// <summary>
        /// Yes or No: whether the accept applies the DXF/SVG presets to imported shapes.
        /// </summary>
        public string ApplyDXFSVGPresetsScreen
        {
            get { return _applyDXFSVGPresetsScreen; }
            set
            {
                _applyDXFSVGPresetsScreen = value;
                string answer = value?.Trim() ?? "";
                if (answer.Equals("Yes", StringComparison.OrdinalIgnoreCase) || answer.Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    ApplyDXFSVGPresets = true;
                }
                else if (answer.Equals("No", StringComparison.OrdinalIgnoreCase) || answer.Equals("False", StringComparison.OrdinalIgnoreCase))
                {
                    ApplyDXFSVGPresets = false;
                }
                OnPropertyChanged("ApplyDXFSVGPresetsScreen");
            }
        }

        /// <summary>
        /// The Apply Presets key: the accept will give the group's imported shapes the DXF/SVG
        /// presets of the setup.
        /// </summary>
        public void ApplyPresets()
        {
            ApplyDXFSVGPresetsScreen = "Yes";
        }

        /// <summary>
        /// Reads a lead side written as its name.
        /// </summary>
        private static bool TryReadDirection(string text, out Constants.Direction direction)
        {
            return Enum.TryParse(text?.Trim(), true, out direction) && Enum.IsDefined(typeof(Constants.Direction), direction);
        }
    }
}
