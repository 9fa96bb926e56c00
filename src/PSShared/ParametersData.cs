/*
 * Keeps a camera's parameters as camera codes and translates them to and from the names the
 * program shows. Each ParameterList numbers its names by position, and the camera side narrows it
 * to the codes it offers through SetSupported. CameraCode turns a chosen name back into a code for
 * SetParam. Reported codes go in through SetValue, possibly from a device event handler, and the
 * _Gui properties read them back through Value and Gui under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mars.inPhoto.PSShared
{
    /// <summary>
    /// The names of one parameter's camera codes; AllParameters are those the camera offers.
    /// </summary>
    public class ParameterList
    {
        /// <summary>
        /// Maps code to name; a name's code is its position among the constructor's arguments, so
        /// ("Off", "On") gives 0 for Off and 1 for On.
        /// </summary>
        private readonly Dictionary<int, string> names = new Dictionary<int, string>();

        public ParameterList(params string[] codeNames)
        {
            for (int code = 0; code < codeNames.Length; code++)
                names[code] = codeNames[code];
        }

        /// <summary>
        /// Empty until SetSupported runs, so until then Code finds nothing.
        /// </summary>
        public List<string> AllParameters { get; private set; } = new List<string>();

        /// <summary>
        /// The codes the camera reports it offers, in its order; codes without a name are left out.
        /// </summary>
        public void SetSupported(IEnumerable<int> codes)
        {
            // For example, FlashModeList given codes 2, 0 and 7 holds "On" and "Off"; 7 has no
            // name and is dropped.
            AllParameters = codes.Where(names.ContainsKey).Select(code => names[code]).ToList();
        }

        public string Name(int code)
        {
            string name;
            // Unknown codes give an empty name, which is also what Gui shows for an unreported
            // value.
            return names.TryGetValue(code, out name) ? name : string.Empty;
        }

        /// <summary>
        /// The camera code of an offered name; null for any other value.
        /// </summary>
        public int? Code(string name)
        {
            // A null or unoffered name stops here. In every list shown the names are distinct, so
            // First finds the single matching code.
            if (!AllParameters.Contains(name))
                return null;
            return names.First(pair => pair.Value == name).Key;
        }
    }

    /// <summary>
    /// A connected camera's parameters: their lists, and the values the camera reported, as
    /// camera codes and as the names shown ("_Gui").
    /// </summary>
    public class ParametersData
    {
        /// <summary>
        /// Keys of values and lists. The two RedEyeLamp ids share one name list, but only
        /// RedEyeLamp_Camera is read from the device.
        /// </summary>
        public enum ParametersId
        {
            Zoom,
            ShootingMode,
            MeteringType,
            Resolution,
            ImageQuality,
            WhiteBalance,
            ISOSpeed,
            FocusingZone,
            FlashMode,
            Av,
            Tv,
            ExpComp,
            FlashComp,
            RedEyeLamp_Settings,
            RedEyeLamp_Camera
        }

        /// <summary>
        /// ShootingMode_Gui casts the reported code to this type, so the members' order is the code
        /// order: AUTO_MODE is 0 and NIGHT_MODE is 7. Any other code gives an unnamed value.
        /// </summary>
        public enum ShootingMode
        {
            AUTO_MODE,
            MANUAL_MODE,
            APERTURE_AUTOEXP_MODE,
            TV_AUTOEXP_MODE,
            SUPER_MACRO_MODE,
            PORTRAIT_MODE,
            LANDSCAPE_MODE,
            NIGHT_MODE
        }

        /// <summary>
        /// Holds codes as last reported or set; an id absent here was never reported.
        /// </summary>
        private readonly Dictionary<ParametersId, int> values = new Dictionary<ParametersId, int>();
        /// <summary>
        /// Zoom and ShootingMode have no list, so List returns null for them.
        /// </summary>
        private readonly Dictionary<ParametersId, ParameterList> lists;

        public readonly ParameterList MeteringTypeList = new ParameterList("Evaluative", "Center-weighted", "Spot");
        public readonly ParameterList ResolutionList = new ParameterList("640x480", "320x240", "1024x768", "1600x1200", "2048x1536");
        public readonly ParameterList ImageQualityList = new ParameterList("Normal", "Fine", "Superfine");
        public readonly ParameterList WhiteBalanceList = new ParameterList("Auto", "Daylight", "Cloudy", "Tungsten", "Fluorescent", "Fluorescent H", "Custom");
        public readonly ParameterList ISOSpeedList = new ParameterList("Auto", "50", "100", "200", "400", "800", "1600");
        public readonly ParameterList FocusingZoneList = new ParameterList("Center", "AiAF", "Manual", "Super Macro");
        public readonly ParameterList FlashModeList = new ParameterList("Off", "Auto", "On");
        public readonly ParameterList AvList = new ParameterList("F2.8", "F4.0", "F5.6", "F8.0");
        public readonly ParameterList TvList = new ParameterList("1/500", "1/250", "1/125", "1/60", "1/30", "1/15");
        public readonly ParameterList ExpCompList = new ParameterList("-2", "-1", "0", "+1", "+2");
        public readonly ParameterList FlashCompList = new ParameterList("-2", "-1", "0", "+1", "+2");
        public readonly ParameterList RedEyeLampList = new ParameterList("Off", "On");

        public ParametersData()
        {
            // Built here rather than as a field initializer, because an initializer can't refer to
            // the instance fields holding the lists. Both RedEyeLamp ids map to the same
            // RedEyeLampList object, so SetSupported on either changes both.
            lists = new Dictionary<ParametersId, ParameterList>
            {
                { ParametersId.MeteringType, MeteringTypeList },
                { ParametersId.Resolution, ResolutionList },
                { ParametersId.ImageQuality, ImageQualityList },
                { ParametersId.WhiteBalance, WhiteBalanceList },
                { ParametersId.ISOSpeed, ISOSpeedList },
                { ParametersId.FocusingZone, FocusingZoneList },
                { ParametersId.FlashMode, FlashModeList },
                { ParametersId.Av, AvList },
                { ParametersId.Tv, TvList },
                { ParametersId.ExpComp, ExpCompList },
                { ParametersId.FlashComp, FlashCompList },
                { ParametersId.RedEyeLamp_Settings, RedEyeLampList },
                { ParametersId.RedEyeLamp_Camera, RedEyeLampList }
            };
        }

        /// <summary>
        /// Raised when the camera reported new values, on the camera's thread.
        /// </summary>
        public event EventHandler PropertyChangedByCamera;

        public int MaxZoom { get; set; }

        public bool IsManualExpositionSupport { get; set; }

        public ParameterList List(ParametersId id)
        {
            ParameterList list;
            return lists.TryGetValue(id, out list) ? list : null;
        }

        /// <summary>
        /// A value the camera reported, as its code.
        /// </summary>
        public void SetValue(ParametersId id, int code)
        {
            // Locked because writes come from the device's event handlers while the program reads
            // through the _Gui properties.
            lock (values)
                values[id] = code;
        }

        public void RaisePropertyChangedByCamera()
        {
            PropertyChangedByCamera?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The camera code for a value given to SetParam: Zoom within 0..MaxZoom, otherwise a name
        /// of the parameter's list; null for anything the camera doesn't offer.
        /// </summary>
        public int? CameraCode(ParametersId id, object value)
        {
            if (id == ParametersId.Zoom)
                return value is int && (int)value >= 0 && (int)value <= MaxZoom ? (int?)value : null;
            ParameterList list = List(id);
            // Any other value must be an offered name; a non-string becomes null through "as" and
            // is refused by Code. ShootingMode has no list, so it always gives null.
            return list == null ? null : list.Code(value as string);
        }

        private int? Value(ParametersId id)
        {
            lock (values)
            {
                int code;
                return values.TryGetValue(id, out code) ? code : (int?)null;
            }
        }

        /// <summary>
        /// The name of the reported value; empty, or an exception when required, when the camera
        /// did not report it.
        /// </summary>
        private string Gui(ParametersId id, bool required = false)
        {
            int? code = Value(id);
            if (code == null)
            {
                if (required)
                    throw new InvalidOperationException("The camera does not report " + id + ".");
                return string.Empty;
            }
            // Only reached for ids that have a list, which is what every caller passes; a reported
            // code without a name gives an empty string.
            return List(id).Name(code.Value);
        }

        /// <summary>
        /// 0 when the camera never reported a zoom.
        /// </summary>
        public int Zoom_Gui { get { return Value(ParametersId.Zoom) ?? 0; } }

        /// <summary>
        /// An unreported mode reads as AUTO_MODE, code 0.
        /// </summary>
        public ShootingMode ShootingMode_Gui { get { return (ShootingMode)(Value(ParametersId.ShootingMode) ?? 0); } }

        /// <summary>
        /// The raw code, or -1 when unreported. For example, code 3 reads here as 3 and as
        /// "1600x1200" through Resolution_Gui.
        /// </summary>
        public int Resolution_Camera { get { return Value(ParametersId.Resolution) ?? -1; } }

        public string MeteringType_Gui { get { return Gui(ParametersId.MeteringType); } }

        public string ImageQuality_Gui { get { return Gui(ParametersId.ImageQuality); } }

        public string WhiteBalance_Gui { get { return Gui(ParametersId.WhiteBalance); } }

        public string ISOSpeed_Gui { get { return Gui(ParametersId.ISOSpeed); } }

        public string FocusingZone_Gui { get { return Gui(ParametersId.FocusingZone); } }

        public string FlashMode_Gui { get { return Gui(ParametersId.FlashMode); } }

        public string RedEyeLamp_Gui { get { return Gui(ParametersId.RedEyeLamp_Camera); } }

        /// <summary>
        /// From here on, the getters throw InvalidOperationException when the camera never reported
        /// the value, instead of returning an empty name.
        /// </summary>
        public string Resolution_Gui { get { return Gui(ParametersId.Resolution, true); } }

        public string Av_Gui { get { return Gui(ParametersId.Av, true); } }

        public string Tv_Gui { get { return Gui(ParametersId.Tv, true); } }

        public string ExpComp_Gui { get { return Gui(ParametersId.ExpComp, true); } }

        public string FlashComp_Gui { get { return Gui(ParametersId.FlashComp, true); } }
    }
}
