/*
 * Builds report files from templates loaded through the data accessor, and exports grid contents
 * to an Excel workbook. A report request first checks the user's right for its kind, finds the
 * matching template and can show a parameter dialog. It then builds one XML document per table and
 * turns each one into a file, either with an XSLT transform or with an external report processor.
 * In progress mode the work runs on a background task behind a progress form that the user can
 * cancel. Output names come from the report catalog setting, and an existing file is handled by
 * the configured save type: a new GUID name, an overwrite or a question. Small static XML helpers
 * fill template rows, collect template variables and merge variables, tables and templates into
 * one document.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using MediaPlanner.Excel;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using MediaPlanner.Reports;
using MediaPlanner.ReportProcessors;
using MediaPlanner.ReportProcessors.Managers;
using storm.controls;
using ApplicationTypes = MediaPlanner.ObjectModel.ApplicationTypes;
using Report = MediaPlanner.Reports.Report;
using ReportTemplate = MediaPlanner.ObjectModel.ReportTemplate;
using ReportTypes = MediaPlanner.ObjectModel.ReportTypes;
using Action = System.Action;
using Column = DocumentFormat.OpenXml.Spreadsheet.Column;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// Класс предназначен для построения отчетов на базе стандарных, предоставляемых сценарием шаблонов
    /// </summary>
    public class ReportHelper
    {
        /// <summary>
        /// Вставка значения в узел Xml документа 
        /// </summary>
        static bool InsertElement(XmlNodeList list, string s, string value)
        {
            // Searches depth first and checks a node's children before the node itself, so a
            // matching descendant is filled in place of a matching ancestor. The first match stops
            // the whole search, so only one node per call is filled.
            foreach (XmlNode node in list)
            {
                if (node.ChildNodes.Count > 0)
                {
                    var r = InsertElement(node.ChildNodes, s, value);
                    if (r) return true;
                }
                if (node.Name != s) continue;
                // Setting InnerText replaces any child nodes of the matched element with a single
                // text node.
                node.InnerText = value;
                return true;
            }
            // False means no node of that name exists at any depth; callers such as InsertRows
            // ignore this result.
            return false;
        }

        /// <summary>
        /// Получить значение по имени параметра 
        /// </summary>
        /// <param name="key">Имя параметра</param>
        static public string GetByUser(string key)
        {
            // The caption shows the parameter name, and the text the user enters is read back from
            // the form.
            var f = new InputValueForm();
            f.SetCaption = key;
            var r = f.GetValue;
            // The answer goes into the report's XML as text, so its markup characters are escaped.
            return SecurityElement.Escape(r);
        }

        /// <summary>
        /// Получить все переменные шаблонов
        /// </summary>
        /// <param name="list">Коллекция XmlNode</param>
        /// <param name="s">Имя переменной шаблона</param>
        /// <param name="vars">Словарь параметров</param>
        static public void GetVars(XmlNodeList list, string s, ref Dictionary<string, string> vars)
        {
            // Collects name and title pairs from every node named s, at any depth, children before
            // their parent, into the caller's dictionary.
            foreach (XmlNode node in list)
            {
                if (node.ChildNodes.Count > 0)
                {
                    GetVars(node.ChildNodes, s, ref vars);
                }

                if (node.Name != s) continue;
                // Dictionary.Add throws on a duplicate name. A node missing the name or title
                // attribute gets null from the indexer, and reading Value then throws.
                vars.Add(node.Attributes["name"].Value, node.Attributes["title"].Value);
            }
        }

        /// <summary>
        /// Поиск узла по имени
        /// </summary>
        static XmlNode FindElement(XmlNodeList list, string s)
        {
            // Returns the first match in depth-first order, where a descendant wins over its
            // ancestor; returns null if nothing matches.
            foreach (XmlNode node in list)
            {
                if (node.ChildNodes.Count > 0)
                {
                    var findedNode = FindElement(node.ChildNodes, s);
                    if (findedNode != null) return findedNode;
                }

                if (node.Name == s) return node;
            }
            return null;
        }

        /// <summary>
        /// Добавление строки в XML документ
        /// </summary>
        /// <param name="xmlNodeList">Узлы Xml документа</param>
        /// <param name="p">Имя таблицы</param>
        /// <param name="tableValues">Список пар Xml попуск-значение для вставки</param>
        internal static void InsertRows(XmlNodeList xmlNodeList, string p, List<Dictionary<string, string>> tableValues)
        {
            
            // The table element named p must exist. If it is missing, firstPart is null and the
            // loop over its ChildNodes throws.
            var firstPart = FindElement(xmlNodeList, p);

            // Unfilled clones of the table's template rows, made before any values are written;
            // each pass copies from these.
            var lastRows = new List<XmlNode>();

            //Приклоняем все строки c конца
            foreach (XmlNode row in firstPart.ChildNodes)
            {
                // Inserting at index 0 keeps clones of the template rows in reverse order. A fresh
                // copy of each one is later prepended, so the last one inserted ends up first,
                // which restores the original order at the top.
                lastRows.Insert(0, row.Clone());
            }

            //Перебираем все пары для вставки (с конца, новые строки добавляются в начало)
            var isFirstPass = true;
            // Worked example with one template row R and value sets A, B, C. C is written into R
            // itself. For B a clean clone is prepended and filled, giving B, C. For A another
            // clone is prepended, giving A, B, C. With an empty list the template rows stay
            // unfilled. A key with no matching node is silently skipped.
            foreach (var values in Enumerable.Reverse(tableValues))
            {
                //Добавляем новые копии строк в начало, кроме первого прохода
                if (!isFirstPass)
                {
                    // The first pass fills the template rows themselves, so N value sets give
                    // exactly N row groups, not N + 1.
                    foreach (var row in lastRows)
                        firstPart.PrependChild(row.Clone());
                }
                isFirstPass = false;

                //Перебираем все нужные строки
                foreach (var values1 in values)
                {
                    // Values are written into the live rows of the table. InsertElement fills only
                    // the first node with a matching name, which is in the rows at the top.
                    InsertElement(firstPart.ChildNodes, values1.Key, values1.Value);
                }
            }

        }

        /// <summary>
        /// Комбинирует переменные и xml-документ с таблицами в один документ, которые можно обработать шаблоном
        /// </summary>
        /// <param name="vars">Парамеры</param>
        /// <param name="xmlDocument">Xml шаблонов</param>
        /// <param name="tables">Xml таблиц</param>
        internal static Dictionary<string, XmlDocument> Combine(Dictionary<string, string> vars, XmlDocument xmlDocument, Dictionary<string, XmlDocument> tables)
        {
            // Removes XML declarations from the template text so it can be embedded inside another
            // element. The lazy match stops at the first "?>". Because "." does not match a
            // newline, a declaration split across lines is left in place.
            var regex = new Regex("<\\?xml.*?\\?>");

            var res = new Dictionary<string, XmlDocument>();
            // Builds one combined document per table key. Each one repeats the same header
            // variables and the same template.
            foreach (var table in tables.Keys)
            {
                var tableXml = tables[table];
                var resultXml = new XmlDocument();
                var text = "<?xml version=\"1.0\" encoding=\"utf-8\" ?> <tractt:tract-data xmlns:tractt=\"urn:www.tract.ru:solrovan2:report-template\" xmlns=\"urn:www.tract.ru:solrovan2:report-template\">";

                // Copies in the content of the table document's first child, without the child
                // itself. A null table gets an empty report-data element, so every result has the
                // same layout.
                if (tableXml != null)
                    text += tableXml.ChildNodes[0].InnerXml;
                else
                {
                    
                    text += "<tractt:report-data>";

                    text += "</tractt:report-data>";
                }

                text += "<tractt:header>";
                //Добавление переменных
                foreach (var var in vars)
                {
                    // Keys become element names and values are inserted as raw markup. A key must
                    // be a valid XML name, and a value must already be escaped text; GetByUser
                    // escapes its answers for this reason.
                    var str = "<" + var.Key + " xmlns=\"urn:www.tract.ru:solrovan2:report-template\">" + var.Value + "</" + var.Key + ">";
                    text += str;
                }
                text += "</tractt:header>";

                text += "<tractt:templates>";
                text += "<tractt:ehead>";
                // A template that never loaded has no DocumentElement, so its InnerXml is used,
                // which may be empty.
                string outerXml = xmlDocument.DocumentElement != null ? xmlDocument.DocumentElement.OuterXml : xmlDocument.InnerXml;
                outerXml = regex.Replace(outerXml, "");
                text += outerXml;
                text += "</tractt:ehead>";
                text += "</tractt:templates>";

                text += "</tractt:tract-data>";

                // The whole text is parsed only here, so a bad variable name or value, or a broken
                // table fragment, throws XmlException at this point.
                resultXml.InnerXml = text;
                res.Add(table, resultXml);
            }
            return res;
        }

        /// <summary>
        /// Creates an element with no namespace that holds the text value. It is not attached
        /// anywhere; the caller must insert it.
        /// </summary>
        public static XmlNode CreateColumn(XmlDocument doc, string key, string value)
        {
            XmlNode newChild = doc.CreateNode(XmlNodeType.Element, key, String.Empty);
            newChild.InnerText = value;
            return newChild;
        }

        /// <summary>
        /// Shows the progress form while the report is generated; the returned path is discarded.
        /// </summary>
        public static void GenerateWithProgressReport(ReportSettings report_settings)
        {
            TryGenerateReport(report_settings, true);
        }

        /// <summary>
        /// Runs generation on the calling thread. An empty string means the report was refused,
        /// cancelled or failed.
        /// </summary>
        public static string TryGenerateWithoutProgressReport(ReportSettings report_settings)
        {
            return TryGenerateReport(report_settings, false);
        }

        public static void GenerateReport(ReportSettings report_settings, out string report_path)
        {
            report_path = TryGenerateWithoutProgressReport(report_settings);
        }

        /// <summary>
        /// Picks the right to check. The request-on-account form is tested first, whatever the
        /// report type; then media plans; every other report uses the general right. If the right
        /// is missing, the result is empty.
        /// </summary>
        private static string TryGenerateReport(ReportSettings report_settings, bool show_progress)
        {
            if (report_settings.ReportParams is RequestOnAccountReportForm)
            {
                if (!report_settings.CheckPermission(Solrovan.Sys.RIGHTS.CanGenerateAdvRequest))
                    return string.Empty;
            }
            else if (report_settings.ReportType == ReportTypes.MediaPlan)
            {
                if (!report_settings.CheckPermission(Solrovan.Sys.RIGHTS.CanGenerateMediaPlan))
                    return string.Empty;
            }
            else
            {
                if (!report_settings.CheckPermission(Solrovan.Sys.RIGHTS.CanGenerateReports))
                    return string.Empty;
            }

            var templates = report_settings.Component.DataAccessor.GetReportTemplates();
            // With no report name, the first template of the requested type is taken; otherwise
            // both type and name must match. No match yields null.
            var template = templates.Find(repTemplate =>
                string.IsNullOrEmpty(report_settings.ReportName) ? repTemplate.ReportType == report_settings.ReportType :
                    repTemplate.ReportType == report_settings.ReportType && report_settings.ReportName == repTemplate.Name);

            if (template == null)
            {
                report_settings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, "Report can`t find in DB");
                return String.Empty;
            }
            return TryGenerateReport(report_settings, template, show_progress);
           
        }

        private static string TryGenerateReport(ReportSettings reportSettings, ReportTemplate template, bool show_progress)
        {
            // Uses TEMP, or the system temp path when TEMP is not set. A trailing backslash is
            // trimmed because paths are later built as outputDir + "\\temp.xml".
            string outputDir = Environment.GetEnvironmentVariable("TEMP") ?? Path.GetTempPath();
            var lastChar = outputDir[outputDir.Length - 1];
            if (lastChar == '\\') outputDir = outputDir.Substring(0, outputDir.Length - 1);

            var xmlTemplate = new XmlDocument();
            // A template that fails to parse leaves its document empty instead of stopping the
            // report; only the check below rejects a missing template.
            try { xmlTemplate.LoadXml(template.ActiveApplication.XmlTemplate); }
            catch { }

            var xsltTemplate = new XmlDocument();
            try { xsltTemplate.LoadXml(template.ActiveApplication.XsltTemplate); }
            catch { }

            // An XSLT report is refused only when both template strings are empty. External
            // processors need neither template.
            if (template.ActiveApplication.ProcessorType == ReportProcessorType.Xslt &&
                string.IsNullOrEmpty(template.ActiveApplication.XmlTemplate) &&
                string.IsNullOrEmpty(template.ActiveApplication.XsltTemplate))
            {
                reportSettings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR,
                                                                   string.Format(
                                                                       "Generate report error. Can`t find Xslt or Xml handler for application: '{0}', report: '{1}'",
                                                                       template.ActiveApplication.ApplicationName,
                                                                       template.Name));
                return String.Empty;
            }

            var report = new Report(xmlTemplate, xsltTemplate, reportSettings.ReportParams, reportSettings.ReportName);

            try
            {
                // When the report view is shown, the parameter window is first updated from the
                // report. For parameter objects that are dialogs, any answer other than OK cancels
                // with an empty result.
                if (reportSettings.ShowReportView)
                {
                    reportSettings.ReportParams.UpdateWindowParams(report);

                    var dialogParams = reportSettings.ReportParams as IDialogReportParams;
                    if (dialogParams != null && dialogParams.ShowDialog() != DialogResult.OK)
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Errors while preparing the dialog are logged with their stack trace and end
                // generation with an empty path.
                reportSettings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, Resources.Str_ReportCreateError);
                reportSettings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, ex.StackTrace);
                return string.Empty;
            }
            var reportPath = string.Empty;
            try
            {
                if (show_progress)
                {
                    // One token source is shared: the form's cancel button triggers it, and both
                    // the task start and the wait below observe it.
                    var cts = new CancellationTokenSource();
                    var token = cts.Token;
                    
                    var form = new ProgressRingForm(Resources.Str_GeneratingReportDDD, "")
                    {
                        OnCancelAction = () =>
                        {
                            cts.Cancel();
                        },
                    };

                    // Passing the token to Task.Run means a cancel that arrives before the task
                    // starts keeps the body from running. reportPath is captured by the closure
                    // and written on the worker thread.
                    var generateReportTask = Task.Run(() =>
                    {
                        try
                        {
                            reportPath = TryGenerateReport(reportSettings, template, xmlTemplate, report, outputDir,
                                                           token);

                        }
                        catch (OperationCanceledException)
                        {
                            // Each exit path of the body closes the form so that ShowDialog below
                            // returns. Errors are rethrown so that Wait can report them.
                            form.CloseAsync(DialogResult.Cancel);
                        }
                        catch (Exception ex)
                        {
                            form.CloseAsync(DialogResult.Cancel);
                            throw;
                        }

                        form.CloseAsync(DialogResult.OK);
                    }, token);

                    // Blocks the UI thread modally until the task or the user closes the form.
                    form.ShowDialog();
                    // Дожидаемся ИЛИ выполнения задачи ИЛИ отмены операции или сработки исключения
                    // Ожидаем ОБЯЗАТЕЛЬНО указывая токен, чтобы иметь возможность восстановить работу программы в случае отмены (повторно сгенерировать НОВЫЙ отчет невозможно)
                    try
                    {
                        // A cancelled token makes Wait throw OperationCanceledException at once,
                        // without waiting for the worker to finish. A failed task makes Wait throw
                        // AggregateException.
                        generateReportTask.Wait(cts.Token);
                    }
                    catch (OperationCanceledException)
                    {
                        form.CloseAsync(DialogResult.Cancel);
                    }
                    catch (Exception ex)
                    {
                        form.CloseAsync(DialogResult.Cancel);
                        // The rethrown AggregateException reaches the outer handler, which logs
                        // each inner exception.
                        throw;
                    }
                }
                else
                {
                    // The synchronous path uses a token that is never cancelled.
                    reportPath = TryGenerateReport(reportSettings, template, xmlTemplate, report, outputDir, new CancellationToken());
                }
            }
            catch (AggregateException e)
            {
                reportSettings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, Resources.Str_ReportCreateError);
                foreach (var inner in e.InnerExceptions)
                    reportSettings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, inner.StackTrace);
            }
            catch (Exception e)
            {
                reportSettings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, Resources.Str_ReportCreateError);
                reportSettings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, e.StackTrace);
            }
            // On failure or cancellation this is whatever the worker assigned, and empty if it
            // assigned nothing.
            return reportPath;

        }

        private static string TryGenerateReport(ReportSettings reportSettings, ReportTemplate template, XmlDocument xmlTemplate, Report report, 
            string outputDir, CancellationToken token)
        {
            var reportPath = string.Empty;

            Dictionary<string, XmlDocument> resultXmls = null;
            // Period and custom reports get their tables from the parameter object. Every other
            // type generates its XML from the data accessor through the Report object.
            if (reportSettings.ReportType == ReportTypes.OrdersForPeriod ||
                reportSettings.ReportType == ReportTypes.PlaceForPeriod ||
                reportSettings.ReportType == ReportTypes.PlaylistForPeriod ||
                reportSettings.ReportType == ReportTypes.CustomReport)
            {
                resultXmls = reportSettings.ReportParams.GetTable();
                foreach (var table in resultXmls.Keys)
                {
                    var tableXml = resultXmls[table];
                    if (tableXml != null)
                    {
                        // The template is wrapped in an "ehead" element, with no namespace, under
                        // the first child of each non-null table document.
                        var rootNode = tableXml.ChildNodes[0];
                        var eheadNode = tableXml.CreateNode(XmlNodeType.Element, "ehead", "");
                        eheadNode.InnerXml = xmlTemplate.DocumentElement != null ? xmlTemplate.DocumentElement.OuterXml : xmlTemplate.InnerXml;
                        rootNode.AppendChild(eheadNode);
                    }
                }
            }
            else
            {
                resultXmls = report.GenerateXml(reportSettings.Component.DataAccessor);
            }

            var extension = GetApplicationTypeFileExtension(template.ActiveApplication.ApplicationType);
            // This path requires a report catalog, while TryGenerateReportFilePath alone would
            // fall back to the temp directory. A missing catalog folder is created.
            if (string.IsNullOrEmpty(reportSettings.Component.Settings.ReportCatalog))
            {
                reportSettings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, "You can set the report save catalog");
                return String.Empty;
            }
            if (!Directory.Exists(reportSettings.Component.Settings.ReportCatalog))
                Directory.CreateDirectory(reportSettings.Component.Settings.ReportCatalog);

            var reportName = PathSanitizer.SanitizeFilename(reportSettings.ReportParams.ReportName, '_');
            // When set, each table gets its own file named after the table; otherwise every table
            // uses the report name through the save-type rules.
            var isDived = reportSettings.ReportParams.IsDevided;

            //Перебираем все таблицы отчета
            foreach (var table in resultXmls.Keys)
            {
                var xmlDoc = resultXmls[table];

                // Tables with no document are skipped and produce no file.
                if (xmlDoc != null)
                {
                    //Получаем имя файла для отчета
                    string outputFileName = null;
                    // Если создаем олин документ
                    if (!isDived)
                    {
                        // If a file from an earlier table already has this name, the save type
                        // decides again: a GUID name, deletion or a question. Refusing the
                        // question ends the whole report with an empty path.
                        if (!TryGenerateReportFilePath(reportSettings, extension, out outputFileName))
                            return string.Empty;
                    }
                    else
                    {
                        //Если создаем отдельный документ для каждой таблицы
                        var i = 0;
                        // Looks for a free name: "Plan_T.xls" first, then "Plan_T.001.xls",
                        // "Plan_T.002.xls" and so on. The D3 format pads the counter to three
                        // digits.
                        while (true)
                        {
                            if (i == 0)
                                outputFileName = Path.Combine(reportSettings.Component.Settings.ReportCatalog, $"{reportName}_{table}.{extension}");
                            else
                                outputFileName = Path.Combine(reportSettings.Component.Settings.ReportCatalog, $"{ reportName}_{ table}.{ i:D3}.{ extension}");
                            if (!File.Exists(outputFileName))
                                break;
                            i++;
                        }
                    }

                    // Each table's XML is also written to temp.xml in the temp folder, so a later
                    // table overwrites an earlier one.
                    xmlDoc.Save(outputDir + "\\temp.xml");
                    // The returned path is the last table's file. For an external processor it is
                    // replaced by the path the processor returns.
                    reportPath = outputFileName;

                    switch (template.ActiveApplication.ProcessorType)
                    {
                        case ReportProcessorType.Xslt:
                            GenerateTransformXsltReport(reportSettings, xmlDoc, outputFileName, template, isDived, token);
                            break;
                        case ReportProcessorType.External:
                            reportPath = GenerateExternalProcessorReport(reportSettings, template, outputFileName, token);
                            break;
                        default:
                            // Any other processor type throws, and the calling overload logs the
                            // error.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }

            return reportPath;
        }

        private static string GenerateExternalProcessorReport(ReportSettings reportSettings, ReportTemplate template, string outputFileName, CancellationToken token)
        {
            var processorName = template.ActiveApplication.ExternalReportProcessor;
            // Stays -1 for the period reports, whose config carries no media plan.
            var mediaplanId = -1;
            var processorDirectory = ReportProcessorManager.GetProcessorDirectory(processorName);
            var templatesDirectory = Path.Combine(processorDirectory, "ReportTemplates");

            ReportProcessorConfig config;
            // Builds the processor config for the report kind. Period reports pass only the file,
            // the template folder, the type and the name. Custom reports add the dates of their
            // ExtendedReport. Every other type is expected to come from a MediaPlanReportForm and
            // passes its display options and version.
            if (reportSettings.ReportType == ReportTypes.OrdersForPeriod ||
                reportSettings.ReportType == ReportTypes.PlaceForPeriod ||
                reportSettings.ReportType == ReportTypes.PlaylistForPeriod)
            {
                config = new ReportProcessorConfig
                {
                    ReportFilePath = outputFileName,
                    TemplateFolder = templatesDirectory,
                    ReportType = template.ReportType,
                    ReportName = template.Name
                };
            }
            else if (reportSettings.ReportType == ReportTypes.CustomReport)
            {
                // The "as" casts assume the parameter type matches the report type. A mismatch
                // gives null, and the next line throws.
                var extendedReport = reportSettings.ReportParams as ExtendedReport;
                mediaplanId = extendedReport.Mediaplan.Id;
                config = new ReportProcessorConfig
                {
                    BeginDate = extendedReport.BeginDate,
                    EndDate = extendedReport.EndDate,
                    ReportFilePath = outputFileName,
                    TemplateFolder = templatesDirectory,
                    ReportType = template.ReportType,
                    ReportName = template.Name
                };
            }
            else
            {
                var mediaPlanForm = reportSettings.ReportParams as MediaPlanReportForm;
                var mediaPlanReport = mediaPlanForm.MediaPlanReport;
                mediaplanId = mediaPlanReport.Mediaplan.Id;
                config = new ReportProcessorConfig
                {
                    BeginDate = mediaPlanReport.Mediaplan.BeginDate,
                    EndDate = mediaPlanReport.Mediaplan.EndDate,
                    HideEmptyCells = mediaPlanReport.HideEmptyCells,
                    HideEmptyRows = mediaPlanReport.HideEmptyRows,
                    ShowDiscounts = mediaPlanReport.ShowDiscounts,
                    ShowOneMonthOnly = mediaPlanReport.ShowOneMonthOnly,
                    ShowRollInfo = mediaPlanReport.ShowRollInfo,
                    ReportFilePath = outputFileName,
                    TemplateFolder = templatesDirectory,
                    ReportType = template.ReportType,
                    ReportName = template.Name,
                    Version = mediaPlanReport.Version
                };
            }

            // Cancellation is left to the processor, which receives the token.
            return ReportProcessorManager.Instance.CreateReportThrow(processorName, reportSettings.Component, mediaplanId, config, token);
        }

        private static void GenerateTransformXsltReport(ReportSettings reportSettings, XmlDocument xmlDoc,
            string outputFileName, ReportTemplate template, bool isDived, CancellationToken token)
        {
            var xsltTemplate = new XmlDocument();
            // The stylesheet is parsed again here without a catch, so an invalid XSLT string
            // throws and is logged by the caller.
            xsltTemplate.LoadXml(template.ActiveApplication.XsltTemplate);

            var transform = new XslCompiledTransform();
            // XsltSettings(false, true) turns off the document() function and turns on embedded
            // script blocks. The resolver handles xsl:include and xsl:import.
            transform.Load(xsltTemplate, new XsltSettings(false, true), new XmlUrlResolver());
            // The file is overwritten, not appended, and written in the encoding declared by the
            // stylesheet's output settings.
            using (var sw = new StreamWriter(outputFileName, false, transform.OutputSettings.Encoding))
            {
                var xw = XmlWriter.Create(sw, transform.OutputSettings);
                transform.Transform(xmlDoc, xw);
                xw.Flush();
                xw.Close();
            }

            // Split reports and cancelled runs are never opened automatically.
            if (isDived)
                return;


            if (token.IsCancellationRequested)
                return ;

            try
            {
                if (reportSettings.Component.Settings.AutoOpenReport)
                {
                    // Hands the file name to Process.Start so the file is opened by whatever
                    // application is registered for it. A failure is logged with the template's
                    // application name.
                    Process.Start(new ProcessStartInfo(outputFileName));
                }
            }
            catch (Exception)
            {
                reportSettings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR,
                                                       "Application start error " + template.ActiveApplication.ExeApplication + ".");
            }
        }

        static string GetApplicationTypeFileExtension(ApplicationTypes application_types)
        {
            // Excel maps to xls, Word to doc, Excel 2007 to xlsx; Internet Explorer and any other
            // type fall back to html.
            string extension = "html";
            switch (application_types)
            {
                case ApplicationTypes.excel: extension = "xls"; break;
                case ApplicationTypes.word: extension = "doc"; break;
                case ApplicationTypes.iexplorer: extension = "html"; break;
                case ApplicationTypes.excel2007: extension = "xlsx"; break;
            }
            return extension;
        }

        static bool TryGenerateReportFilePath(ReportSettings reportSettings, string fileExt, out string outputFileName)
        {
            var tempDir = Environment.GetEnvironmentVariable("TEMP") ?? Path.GetTempPath();
            var lastChar = tempDir[tempDir.Length - 1];
            if (lastChar == '\\') tempDir = tempDir.Substring(0, tempDir.Length - 1);
    
            //Создаем файл с именем отчета
            var reportName = PathSanitizer.SanitizeFilename(reportSettings.ReportParams.ReportName, '_');
            if (tempDir == null)
                throw new ArgumentNullException("outputDir");
            // Falls back to the temp directory when no report catalog is set.
            var reportsDir = string.IsNullOrEmpty(reportSettings.Component.Settings.ReportCatalog)
                ? tempDir
                : reportSettings.Component.Settings.ReportCatalog;
            // For a catalog "R", the name "Plan" and the extension "xlsx", the result is
            // "R\Plan.xlsx".
            outputFileName = $"{reportsDir}\\{reportName}.{fileExt}";
            return ValidateUniqueFilename(reportSettings, reportsDir, reportName, fileExt, ref outputFileName);
        }

        /// <summary>
        /// Returns true, with the name unchanged, when no file exists at that path. Otherwise the
        /// save type decides. CreateNewReport switches to a GUID name. OverrideReport deletes the
        /// existing file at once. SendQuestionReport asks only when the report view is shown,
        /// treats a silent run as OK, and on Cancel returns false. Any other setting leaves the
        /// name unchanged.
        /// </summary>
        static bool ValidateUniqueFilename(ReportSettings report_settings, string save_dir, string report_name,
            string file_ext, ref string output_file_name)
        {
            var settings_save_type = report_settings.Component.Settings.ReportSaveType;
            if (!File.Exists(output_file_name))
            {
                return true;
            }

            switch (settings_save_type)
            {
                case ReportSaveType.CreateNewReport:
                    output_file_name = NewGuidOutputFilename(save_dir, report_name, file_ext);
                    break;
                case ReportSaveType.OverrideReport:
                    File.Delete(output_file_name);
                    break;
                case ReportSaveType.SendQuestionReport:
                {
                    DialogResult dr = DialogResult.OK;
                    if (report_settings.ShowReportView)
                        dr = MessageBox.Show(string.Format(Resources.Str_CreateReportQuestion, report_name),
                                             Resources.Str_Warning, MessageBoxButtons.OKCancel,
                                             MessageBoxIcon.Warning);

                    if (dr == DialogResult.Cancel)
                        return false;

                    output_file_name = NewGuidOutputFilename(save_dir, report_name, file_ext);
                }

                    break;
            }

            return true;
        }

        static string NewGuidOutputFilename(string save_dir, string report_name, string file_ext)
        {
            // Guid's default format puts 32 hex digits with hyphens between the report name and
            // the extension.
            return $@"{save_dir}\{report_name}_{Guid.NewGuid()}.{file_ext}";
        }

        /// <summary>
        /// Export DataGridView to Excel and open.
        /// </summary>
        public static void ExportXlsxDataGridView(ReportSettings report_settings, DataGridViewEx data_grid_view)
        {
            string outputFileName;
            // The same naming and collision rules apply; if the user declines the question,
            // nothing is exported.
            if (!TryGenerateReportFilePath(report_settings, "xlsx", out outputFileName)) return;

            try
            {
                // Create a spreadsheet document by supplying the filepath
                using (SpreadsheetDocument document = SpreadsheetDocument.Create(outputFileName,
                                                                                 SpreadsheetDocumentType.Workbook))
                {
                    // Add a WorkbookPart to the document.
                    WorkbookPart workbookPart = document.AddWorkbookPart();
                    // The workbook root must exist before InsertData appends the Sheets element to
                    // it.
                    workbookPart.Workbook = new Workbook();

                    InsertData(report_settings.ReportName, data_grid_view, workbookPart);

                    workbookPart.Workbook.Save();
                }
            }
            catch (Exception ex)
            {
                report_settings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, Resources.Str_ReportCreateError);
                report_settings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, ex.StackTrace);
            }

            // This block runs whether or not the file was created above.
            try
            {
                if (report_settings.Component.Settings.AutoOpenReport)
                {
                    Process.Start(new ProcessStartInfo(outputFileName));
                }
            }
            catch (Exception)
            {
                report_settings.Component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR,
                                                       "Application start error: default application for *.xlsx not specified");
            }
        }

        private static void InsertData(string report_name, DataGridViewEx data_grid_view, WorkbookPart workbook_part)
        {
            SheetData sheetData = new SheetData();

            // A single worksheet is created; it becomes the only sheet, with id 1, named after the
            // report.
            WorksheetPart worksheetPart = workbook_part.AddNewPart<WorksheetPart>();
            worksheetPart.Worksheet = new Worksheet(sheetData);

            Sheets sheets = workbook_part.Workbook.AppendChild(new Sheets());
            Sheet sheet = new Sheet
            {
                Id = workbook_part.GetIdOfPart(worksheetPart),
                SheetId = 1,
                Name = report_name
            };
            sheets.Append(sheet);

            // A new package has no shared-string part yet, so one is added. Its table is then set
            // to empty in either case.
            var shareStringPart = workbook_part.GetPartsOfType<SharedStringTablePart>().FirstOrDefault() ??
                               workbook_part.AddNewPart<SharedStringTablePart>();

            shareStringPart.SharedStringTable = new SharedStringTable();

            var styles = workbook_part.GetPartsOfType<WorkbookStylesPart>().FirstOrDefault() ??
                               workbook_part.AddNewPart<WorkbookStylesPart>();

            // Styles are set whole from ExcelHelper's default stylesheet.
            styles.Stylesheet = ExcelHelper.GenerateDefaultStyleSheet();

            uint row = 1;
            uint column = 1;

            // Longest text per column index, from the header and all data rows, used later to size
            // each column.
            Dictionary<uint, int> col_max_text_lengths = new Dictionary<uint, int>();

            // Only visible columns get header cells in row 1. Their indexes run 1, 2, 3, … with no
            // gaps.
            foreach (var gridColumn in data_grid_view.Columns.Cast<DataGridViewColumn>().Where(x => x.Visible))
            {
                var cell_value = gridColumn.HeaderText;
                var cell_text_length = cell_value.Length;

                if (!col_max_text_lengths.TryGetValue(column, out int exist_col_max_len)
                    || (cell_text_length > exist_col_max_len))
                {
                    col_max_text_lengths[column] = cell_text_length;
                }
                ExcelHelper.InsertTextInCell(sheetData, shareStringPart, row, column, cell_value);                
                column++;
            }

            // Data starts on row 2. Only visible rows and visible cells are written, so a cell's
            // column matches its header only while visible cells line up with visible columns.
            foreach (var gridRow in data_grid_view.Rows.Cast<DataGridViewRow>().Where(x => x.Visible))
            {
                row++;
                column = 1;
                foreach (var gridCell in gridRow.Cells.Cast<DataGridViewCell>().Where(x => x.Visible))
                {
                    // Interpolation turns a null FormattedValue into an empty string.
                    var cell_value = $"{gridCell.FormattedValue}";
                    var cell_text_length = cell_value.Length;

                    if (!col_max_text_lengths.TryGetValue(column, out int exist_col_max_len)
                        || (cell_text_length > exist_col_max_len))
                    {
                        col_max_text_lengths[column] = cell_text_length;
                    }
                    ExcelHelper.InsertTextInCell(sheetData, shareStringPart, row, column, cell_value);
                    column++;
                }
            }



            Columns col_sizes = new Columns();

            // empperic calculated width calculaions
            foreach (var col_info in col_max_text_lengths)
            {
                // Width is length × 1.1 + 2, cut down to a multiple of 1/256. A length of 10 gives
                // exactly 13. A length of 7 gives 9.7, and 9.7 × 256 = 2483.2, which truncates to
                // 2483 and becomes 9.69921875.
                var col_width = Math.Truncate(((float)col_info.Value * 1.1 + 2.0) * 256.0f) / 256.0f;
                // Min and Max both equal the column index, so each entry covers one column.
                // CustomWidth is set so that Excel applies the computed width.
                col_sizes.Append(new Column
                {
                    Min = UInt32Value.FromUInt32(col_info.Key),
                    Max = UInt32Value.FromUInt32(col_info.Key),
                    BestFit = true,
                    CustomWidth = BooleanValue.FromBoolean(true),
                    Width = DoubleValue.FromDouble(col_width)
                });
            }

            // Columns is placed before SheetData, as the spreadsheet schema orders the cols
            // element before sheetData.
            worksheetPart.Worksheet.InsertBefore(col_sizes, sheetData);
        }
    }
}
