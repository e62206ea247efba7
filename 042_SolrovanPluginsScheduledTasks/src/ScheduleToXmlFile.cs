/*
 * Adds one action to the "ScheduledTasks" extender that saves the schedule of a named schedule
 * folder, for a date offset from today, to a file as simple XML, JSON or text. GetActionsFor
 * builds and caches a DelegateAction that pairs DoScheduleToXmlFile as the run step with
 * CreateArgs as the factory for a fresh settings object. ScheduleToXmlFileArgs holds the settings
 * edited in a property grid, stores and loads them through a value container, clones and validates
 * them. Its file name may contain %format% tokens, which are replaced by the offset date in that
 * format, both for the preview property and when the file is written. DoScheduleToXmlFile finds
 * the folder by name, expands the file name, creates its directory and logs the result under the
 * event registered in OnCreate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

//  Implementations 
using Solrovan.Actions;
using Solrovan.Sys;
using D3API.Common;
using D3API.Common.Action;
using D3API.Common.Plugin;
using D3API.Common.ValueContainer;
using Solrovan.AirSchedule;
using System.Windows.Forms;
using D3API.PropertyGrid;
using Solrovan.Helpers;
using Solrovan.Plugins.ScheduledTasks.Properties;
using System.Text.RegularExpressions;

namespace Solrovan.Plugins.ScheduledTasks
{
    // extend the schedule manager menu for now only
    [Extender("ScheduledTasks")]
    [NetHelpers.Localized.LocalizedDisplayName("ComponentTitle", typeof(Resources))]
    [Solrovan.Helpers.LocalizedDescription("txt_ActionDesctiption", typeof(Resources))]
    [Solrovan.Helpers.LocalizedCategory("Category", typeof(Resources))]
    [LocalizedHelpURI("HelpUri", typeof(Resources))]
    [ResourceImage("xml_icon", typeof(Resources))] // Menu icon
    public class ScheduleToXmlFile : BasePlugin, IActionExtender
    {
        /// <summary>
        /// Event ID registered in OnCreate and used by every log call in DoScheduleToXmlFile.
        /// </summary>
        private String LogEventID = "ScheduleToXmlFile";
        protected override void OnCreate()
        {
            base.OnCreate();
            // log events registration
            DebugLog.Register(LogEventID, Resources.txt_LogEventName, true);
        }

        /// <summary>
        /// Built on the first call and returned unchanged afterwards, so every caller shares the
        /// same single action instance.
        /// </summary>
        private IEnumerable<IAction> _actionsFor = null;
        /// <summary>
        /// The argument is ignored; the same one-element list is returned for any object.
        /// </summary>
        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            if (_actionsFor == null)
            {
                // The action id is "ScheduleToXml." plus the method name, i.e.
                // "ScheduleToXml.DoScheduleToXmlFile".
                IAction act = new DelegateAction(
                    null,
                    DoScheduleToXmlFile,
                    CreateArgs,
                    "ScheduleToXml." + nameof(DoScheduleToXmlFile),
                    Resources.txt_ActionTitle,
                    Resources.txt_ActionDesctiption);
                _actionsFor = new IAction[] { act };
            }
            return _actionsFor;
        }

        /// <summary>
        /// Each call gives a new object with defaults: null file and schedule names, a zero day
        /// offset and the FileFormat member with value 0.
        /// </summary>
        private ICloneable CreateArgs(IAction act)
        {
            return new ScheduleToXmlFileArgs();
        }

        /// <summary>
        /// Parsing the output file name and replace date&time on then.
        /// </summary>
        /// <param name="args">Input args</param>
        /// <returns>The file name with evaluating date&time.</returns>
        private String GetSaveFileName(ScheduleToXmlFileArgs args)
        {
            // With offset 0, "out\sched_%yyyy%.xml" becomes "out\sched_" plus the current
            // four-digit year plus ".xml", each token being expanded by args.DateTimeEvalutor.
            String filename = args.SaveToFilename;
            if (Regex.IsMatch(filename, ScheduleToXmlFileArgs.DateTimeEvalutorRegExp))
            {
                MatchEvaluator DateTimeEvalutor = new MatchEvaluator(args.DateTimeEvalutor);
                filename = Regex.Replace(filename,
                    ScheduleToXmlFileArgs.DateTimeEvalutorRegExp,
                    DateTimeEvalutor);
            }
            // For a bare file name the directory part is empty, so nothing is created.
            // CreateDirectory also creates any missing parent folders.
            var dirPath = Path.GetDirectoryName(filename);
            if (!string.IsNullOrEmpty(dirPath) && !Directory.Exists(dirPath))
                Directory.CreateDirectory(dirPath);
            return filename;
        }

        [Requirement("Thread", "Main")]
        private void DoScheduleToXmlFile(IAction act, object obj, object param)
        {
            // The cast throws InvalidCastException if param is not a ScheduleToXmlFileArgs.
            ScheduleToXmlFileArgs args = (ScheduleToXmlFileArgs)param;
            // Same two checks as Validate, but reported by throwing ActionResultException instead
            // of returning a message.
            if (string.IsNullOrEmpty(args.SaveToFilename))
            {
                throw new ActionResultException("Path to filename is not set.", null);
            }
            if (String.IsNullOrEmpty(args.ScheduleName))
            {
                throw new ActionResultException("Schedule name is empty.", null);
            }

            // Midnight of today shifted by the offset; -1 selects yesterday and 2 selects the day
            // after tomorrow.
            var scheduleDate = DateTime.Now.Date.AddDays(Convert.ToDouble(args.DaysDeviationFromTheNowDate));
            var folders = ScheduleManager.GetScheduleFolders(false);
            if (folders != null)
            {
                foreach (IScheduleFolder f in folders)
                {
                    // The first folder whose name matches, ignoring case under the current
                    // culture, is used and the loop ends; later folders with the same name are
                    // never reached.
                    if (f.Name.Equals(args.ScheduleName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The file name is expanded and its directory created before the schedule
                        // is opened, so the directory exists even if opening fails.
                        var filename = GetSaveFileName(args);
                        try
                        {
                            // The using block disposes the opened schedule after the branch for
                            // the chosen format has run.
                            using (ISchedule sh = f.OpenSchedule(scheduleDate))
                            {
                                if (args.SaveFileFormat == FileFormat.simple_xml)
                                {
                                    String xmlSchedule = sh.GetAsXMLSimple();
                                    File.WriteAllText(filename, xmlSchedule);
                                }
                                else if (args.SaveFileFormat == FileFormat.json)
                                {
                                    String jsonSchedule = sh.GetAsJSON();
                                    File.WriteAllText(filename, jsonSchedule);
                                }
                                else if (args.SaveFileFormat == FileFormat.txt)
                                {
                                    // When SaveAsTXT reports failure the method returns at once
                                    // and writes no log entry.
                                    if (!sh.SaveAsTXT(filename))
                                        return;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors from opening or writing are passed to AssertAndLog,
                            // preferring the inner exception, and are not rethrown.
                            DigiException.AssertAndLog("Can not open schedule", ex.InnerException ?? ex);
                        }
                        DebugLog.DoDbgLog(LogEventID, nameof(DoScheduleToXmlFile),
                            $"The schedule name \"{args.ScheduleName}\" saved to file {filename} with \"{args.SaveFileFormat}\" format.",
                            EVT_LOG_TYPE.dbg);

                        // Returning here means the "not found" entry below is logged only when no
                        // folder matched or the folder list was null.
                        return;
                    }
                }
            }
            DebugLog.DoDbgLog(LogEventID, nameof(DoScheduleToXmlFile),
                $"The schedule name \"{args.ScheduleName}\" is not found.",
                EVT_LOG_TYPE.dbg);
        }

        /// <summary>
        /// Turns the ScheduleName property into a drop-down of the current schedule folder names;
        /// because the values are exclusive, only a listed name can be chosen in the grid.
        /// </summary>
        public class SchedulesListTypeConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection
                    GetStandardValues(ITypeDescriptorContext context)
            {
                var folders = ScheduleManager.GetScheduleFolders(false);
                String[] names = new string[folders.Length];
                for (int i = 0; i < folders.Length; i++)
                {
                    names[i] = folders[i].Name;
                }
                return new StandardValuesCollection(names);
            }
        }
    }

    // Workflow args
    internal class ScheduleToXmlFileArgs : IVCSerializable, IVCDeserializable, ICloneable,
        IValidable
    {
        /// <summary>
        /// Key under which the constructor registers the resource manager and that every
        /// localization attribute below names.
        /// </summary>
        private const String _schToXmlArgs = "ScheduleToXmlFileArgs";
        private const String _categorySetting = nameof(Resources.Category_Settings);
        /// <summary>
        /// Any run of the characters / * ? + &lt; &gt; | becomes one underscore; backslash and
        /// colon are not in the set, so Windows paths keep their form.
        /// </summary>
        private const String _validateRegExp = "[/*?+<>|]+";
        /// <summary>
        /// Each instance registers the plugin's resource manager under the same key for the three
        /// attribute kinds used on the properties.
        /// </summary>
        public ScheduleToXmlFileArgs()
        {
            NetHelpers.Localized.LocalizedDisplayNameAttribute.SetResourceManager(
                _schToXmlArgs, Resources.ResourceManager);
            D3API.PropertyGrid.LocalizedDescriptionAttribute.SetResourceManager(
                _schToXmlArgs, Resources.ResourceManager);
            D3API.PropertyGrid.LocalizedCategoryAttribute.SetResourceManager(
                _schToXmlArgs, Resources.ResourceManager);
        }

        private const String _saveToFileNameProperty = nameof(SaveToFilename);
        private String _saveToFilename;
        // file name and path to save
        [Editor(typeof(XmlFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [NetHelpers.Localized.LocalizedDisplayName(_saveToFileNameProperty, _schToXmlArgs)]
        [D3API.PropertyGrid.LocalizedDescription(nameof(Resources.SaveToFilenameDescription), _schToXmlArgs)]
        [D3API.PropertyGrid.LocalizedCategory(_categorySetting, _schToXmlArgs)]
        public String SaveToFilename
        {
            get => _saveToFilename;
            set
            {
                // Equal values are skipped, so assigning null to a fresh object never reaches
                // Regex.Replace.
                if(_saveToFilename != value)
                {
                    _saveToFilename = Regex.Replace(value, _validateRegExp, @"_");
                    // The preview is recomputed only when the new name has tokens; otherwise it
                    // keeps whatever value it had before.
                    if (Regex.IsMatch(_saveToFilename, DateTimeEvalutorRegExp))
                    {
                        SaveToFileNameExample = Regex.Replace(_saveToFilename,
                        DateTimeEvalutorRegExp,
                        DateTimeEvalutor);
                    }
                }
            }
        }

        /// <summary>
        /// Read-only preview of the expanded file name shown in the grid.
        /// </summary>
        [NetHelpers.Localized.LocalizedDisplayName(nameof(Resources.SaveToFilenameResult), _schToXmlArgs)]
        [D3API.PropertyGrid.LocalizedCategory(_categorySetting, _schToXmlArgs)]
        public String SaveToFileNameExample { get; private set; } = null;

        private const String _scheduleNameProperty = nameof(ScheduleName);
        [TypeConverter(typeof(ScheduleToXmlFile.SchedulesListTypeConverter))]
        [NetHelpers.Localized.LocalizedDisplayName(_scheduleNameProperty, _schToXmlArgs)]
        [D3API.PropertyGrid.LocalizedCategory(_categorySetting, _schToXmlArgs)]
        [D3API.PropertyGrid.LocalizedDescription(nameof(Resources.ScheduleNameDescription), _schToXmlArgs)]
        public String ScheduleName { get; set; }

        private const String _daysDeviationFromTheNowDateProperty = nameof(DaysDeviationFromTheNowDate);
        [TypeConverter(typeof(Int32Converter))]
        [NetHelpers.Localized.LocalizedDisplayName(_daysDeviationFromTheNowDateProperty, _schToXmlArgs)]
        [D3API.PropertyGrid.LocalizedCategory(_categorySetting, _schToXmlArgs)]
        public int DaysDeviationFromTheNowDate { get; set; }

        /// <summary>
        /// Each key constant equals its property name and is used as the value container key in
        /// SaveTo and LoadFrom.
        /// </summary>
        private const String _saveFileFormat = nameof(SaveFileFormat);
        [NetHelpers.Localized.LocalizedDisplayName(_saveFileFormat, _schToXmlArgs)]
        [D3API.PropertyGrid.LocalizedCategory(_categorySetting, _schToXmlArgs)]
        public FileFormat SaveFileFormat { get; set; }


        // Regular expression %key% to tranform parameter. %Date-ddMMM-yyyy%, for example.
        public static readonly String DateTimeEvalutorRegExp = @"%(\w+)%";
        /// <summary>
        /// For the match "%yyyy%" the length is 6, so len is 4 and Substring(1, 4) gives "yyyy",
        /// which is used as the DateTime format string. A one-letter token such as %d% becomes a
        /// standard .NET format specifier, and a format it cannot parse throws FormatException.
        /// </summary>
        public String DateTimeEvalutor(Match match)
        {
            int len = match.Value.Length - 2;
            string keyValue = match.Value.Substring(1, len);
            var dt = DateTime.Now.Date.AddDays(Convert.ToDouble(DaysDeviationFromTheNowDate));
            return dt.ToString(keyValue);
        }

        /// <summary>
        /// Lets the user name a file that does not exist yet, with filters for xml, json, txt and
        /// all files.
        /// </summary>
        private class XmlFileEditor : System.Windows.Forms.Design.FileNameEditor
        {
            protected override void InitializeDialog(OpenFileDialog openFileDialog)
            {
                openFileDialog.CheckFileExists = false;
                openFileDialog.Filter = $"{Resources.txt_XmlFiles} (*.xml)|*.xml|" +
                    $"{Resources.txt_JsonFiles} (*.json)|*.json|" +
                    $"{Resources.txt_TxtFiles} (*.txt)|*.txt|" +
                    $"{Resources.txt_AllFiles} (*.*)|*.*";
            }
        }
        /// <summary>
        /// The format is stored as its int value, which LoadFrom casts back.
        /// </summary>
        public void SaveTo(IValueContainer dst, ISerializeOptions options)
        {
            dst.SetValue(_saveToFileNameProperty, SaveToFilename);
            dst.SetValue(_scheduleNameProperty, ScheduleName);
            dst.SetValue(_daysDeviationFromTheNowDateProperty, DaysDeviationFromTheNowDate);
            dst.SetValue(_saveFileFormat, (int)SaveFileFormat);
        }

        /// <summary>
        /// Missing keys fall back to an empty string or 0. The file name goes through its setter,
        /// so it is cleaned and its preview rebuilt.
        /// </summary>
        public void LoadFrom(IValueContainer src)
        {
            SaveToFilename = VCLoader.Load(src, _saveToFileNameProperty, string.Empty);
            ScheduleName = VCLoader.Load(src, _scheduleNameProperty, string.Empty);
            DaysDeviationFromTheNowDate = VCLoader.Load(src, _daysDeviationFromTheNowDateProperty, 0);
            SaveFileFormat = (FileFormat)VCLoader.Load(src, _saveFileFormat, 0);
        }

        /// <summary>
        /// DaysDeviationFromTheNowDate is set before SaveToFilename, so the preview that the setter
        /// rebuilds uses the copied offset rather than 0.
        /// </summary>
        public object Clone()
        {
            return new ScheduleToXmlFileArgs()
            {
                DaysDeviationFromTheNowDate = DaysDeviationFromTheNowDate,
                SaveToFilename = SaveToFilename,
                ScheduleName = ScheduleName,
                SaveFileFormat = SaveFileFormat
            };
        }

        /// <summary>
        /// Checks run in order and only the first failure is reported in message; message stays
        /// null on success.
        /// </summary>
        public bool Validate(out string message)
        {
            message = null;
            if (string.IsNullOrEmpty(SaveToFilename))
            {
                message = Resources.msg_valid_SaveToFilenameNotSet;
                return false;
            }
            if (String.IsNullOrEmpty(ScheduleName))
            {
                message = Resources.msg_valid_ScheduleNameNotSet;
                return false;
            }
            return true;
        }
    }
}
