/*
 * Builds an audio report for one schedule over a date range. GetElements walks each day's schedule
 * blocks and collects two kinds of element: library items found by database id, and recorded
 * on-air spans that a start marker opens and a stop marker closes. ConvertElements turns each
 * element into an MP3 in a temp folder. Library items are copied through the media manager, and
 * recorded spans are cut out of WAV audio-log files. DoProgressive runs reading on the calling
 * thread, then converts, builds the report and marks items as submitted on a background task.
 * Errors go to log.txt and to ErrorList, and one progress proxy carries position, titles and
 * cancellation through every stage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Solrovan.AirSchedule;
using Solrovan;
using Solrovan.Actions;
using FZ77.Properties;
using System.Threading.Tasks;
using System.Linq;
using System.IO;
using Solrovan.SolrovanMedia;
using System.Runtime.InteropServices;
using NAudio.Lame;
using NAudio.Wave;
using Sys = Solrovan.Sys;

namespace FZ77
{
    public class ReportCreator
    {
        public readonly Schedule Schedule;
        public readonly ReportSettings Settings;
        private readonly string TempFolderPath;
        /// <summary>
        /// Messages for the caller; LogError adds to it and writes the log, while a few paths below
        /// add here without writing to log.txt.
        /// </summary>
        private readonly List<string> errorList = new List<string>();
        /// <summary>
        /// Assigned only in DoProgressive; GetElements, ConvertElements, Cancel and WriteSamples
        /// all dereference it, so calling them earlier throws NullReferenceException.
        /// </summary>
        private ProgressCallbackProxy progress;
        /// <summary>
        /// Timestamped per-run folder the report is written to, unlike Settings.OutputFolderPath,
        /// which holds log.txt and the temp folder.
        /// </summary>
        public string OutputFolderPath { get; private set; }
        /// <summary>
        /// A read-only wrapper over the live list, so entries added later are visible through it.
        /// </summary>
        public IList<string> ErrorList { get { return errorList.AsReadOnly(); } }

        private void LogError(string message)
        {
            errorList.Add(message);
            LogMessage(message, Sys.EVT_LOG_TYPE.LOG_ERROR);
        }

        private void LogMessage(string message, Sys.EVT_LOG_TYPE evtLogType = Sys.EVT_LOG_TYPE.LOG_DEFAULT)
        {         
            // The folder is created before each append, so the first message of a run works even
            // when the output folder does not exist yet.
            var logPath = Path.Combine(Settings.OutputFolderPath, "log.txt");
            new FileInfo(logPath).Directory.Create();
            Sys.DebugLog.DoDbgLog("MAIN", "FZ77", message, evtLogType);
            File.AppendAllText(logPath, string.Format("{0}: {1}\r\n", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), message));
        }

        public ReportCreator(Schedule schedule, ReportSettings settings)
        {
            Schedule = schedule;
            Settings = settings;
            // The temp MP3s go under the settings folder, not under the per-run report folder.
            TempFolderPath = Path.Combine(Settings.OutputFolderPath, "tmp");
        }

        /// <summary>
        /// Classifies each element by its OnAir value: 1 opens a recording, 0 closes it, and
        /// anything else is an ordinary item. The open recording is kept across blocks and days, so
        /// one recording can span midnight. The dictionary keys library items by DbId, so repeat
        /// airings add an air time to the first entry.
        /// </summary>
        private List<Element> GetElements()
        {
            List<Element> result = new List<Element>();
            RecordedElement currentRecorded = null;
            var simpleElements = new Dictionary<uint, SimpleElement>();

            var timeSpanDay = TimeSpan.FromDays(1);
            var dateFrom = Settings.IntervalFrom.Date;
            var dateUntil = Settings.IntervalUntil.Date;
            // Only whole dates count: from day 1 at 15:00 to day 3 at 09:00 gives 2 days plus 1,
            // so 3 progress steps, one per day opened.
            var days = (int)(dateUntil - dateFrom).TotalDays + 1;

            progress.Position = 0;            
            progress.To = days;

            for (var date = dateFrom; date <= dateUntil; date += timeSpanDay)
            {
                // Each day's schedule is opened and disposed inside the loop.
                using (var schedule = Schedule.ScheduleFolder.OpenSchedule(date))
                {
                    foreach (IScheduleBlock block in schedule.Blocks)
                    {
                        // все элементы расписанияв виде List
                        var elements = new List<IMediaElem>();
                        // Copied into a list so that neighbours can be reached by index at i - 1
                        // and i + 1.
                        foreach (IMediaElem el in block.Elements)
                        {
                            elements.Add(el);
                        }

                        // определение границ
                        TimeSpan? timeFrom = null;
                        // End of the last timed ordinary element seen, overwritten each time, not
                        // a running maximum.
                        TimeSpan? timeUntil = null;

                        //начало обработки всех элементов блока
                        for (var i = 0; i < elements.Count; i++)
                        {
                            // On cancel the partial list is returned, and a recording still open
                            // is not added.
                            if (progress.IsCancelled())
                                return result;

                            var elem = elements[i];
                            var time = elem.GetAirTime();
                            // A numeric property is used as is; otherwise the string attribute is
                            // read case-insensitively, where "1"/"start" and "0"/"stop" are
                            // accepted and any other value leaves action null.
                            var action = elem.GetValue(Settings.OnairProperty) as uint?;
                            if (action == null)
                            { // если атрибут "OnAir" в формате строки, то берем его как число    
                                var value = (elem.GetAttributeValue(Settings.OnairProperty) ?? "").ToLower();
                                if (value == "1" || value == "start")
                                {
                                    action = 1;
                                }
                                else if (value == "0" || value == "stop")
                                {
                                    action = 0;
                                }
                            }

                            if (action == 1)
                            { //если выходит в эфир
                                // An untimed start marker borrows the next element's air time: a
                                // marker followed by an item at 10:00 opens the recording at date
                                // + 10:00. A marker that is last in its block gets no time and is
                                // ignored.
                                if (time == null && i + 1 < elements.Count)
                                { // если время не определено, берем время следующего в блоке
                                    time = elements[i + 1].GetAirTime();
                                }
                                if (time != null)
                                { //если время определено                                    
                                    var newRecorded = new RecordedElement(elem);
                                    // Air times are offsets within the day, so the day's date is
                                    // added.
                                    newRecorded.AirTime = date + time;
                                    // A second start while a recording is open logs the overlap,
                                    // and the earlier open recording is replaced and never added
                                    // to the result.
                                    if (currentRecorded != null)
                                    { // если не остановилась запись, то прерываем с выводом в лог
                                        LogError(string.Format(Resources.OnairOverlaping, ((DateTime)newRecorded.AirTime).ToShortTimeString()));
                                    }
                                    currentRecorded = newRecorded;
                                }
                            }
                            else if (action == 0)
                            { //если остановка
                                if (time == null && i > 0)
                                {  // если время не определено, берем время предидущего в блоке + его длительность
                                    time = elements[i - 1].GetAirTime();
                                    if (time != null)
                                        time += elements[i - 1].GetDuration();
                                }
                                if (time != null)
                                { //если время определено
                                    time += elem.GetDuration();
                                    if (currentRecorded == null)
                                    { // если нет открытой записи
                                        // A stop with nothing open is only logged, not added to
                                        // ErrorList.
                                        LogMessage(string.Format(Resources.EndOfUnstartedOnair, (date + (TimeSpan)time).ToShortTimeString()), Sys.EVT_LOG_TYPE.LOG_DEFAULT);
                                    }
                                    else
                                    { // если есть открытая запись
                                        currentRecorded.EndTime = date + (TimeSpan)time;
                                        result.Add(currentRecorded);
                                        currentRecorded = null;
                                    }
                                }
                            }
                            else if (time != null)
                            { //если это не запись и не остановка и время определено
                                var duration = elem.GetDuration();
                                if (timeFrom == null)
                                { // если нет начальной границы
                                    timeFrom = (TimeSpan)time; //запоминаем начальное время
                                }
                                // Example: items at 10:00 (3 min) and 10:05 (2 min) leave timeFrom
                                // 10:00 and timeUntil 10:07.
                                timeUntil = (TimeSpan)time + duration; //запоминаем конечноне время

                                var dbId = elem.DbId;
                                // Elements with DbId 0 only widen the block bounds and never enter
                                // the report.
                                if (dbId != 0)
                                { //обработка простого элемента
                                    SimpleElement simpleElement;
                                    // An item seen before only gains another air time, with no
                                    // second database lookup.
                                    if (simpleElements.TryGetValue(dbId, out simpleElement))
                                    {
                                        simpleElement.AddAirTime(date + (TimeSpan)time);
                                    }
                                    else
                                    {
                                        simpleElement = new SimpleElement(elem);
                                        // The creator from the schedule entry is used unless
                                        // UpdateFromDB replaces it with the database value below.
                                        simpleElement.Creator = elem.GetAttributeValue(Settings.CreatorAttribute);
                                        simpleElement.AirTime = date + (TimeSpan)time;
                                        IMediaElem databaseElem = SolrovanEnvironment.MdbEngineImpl.FindElemByDbId(dbId);
                                        if (databaseElem != null)
                                        {
                                            if (Settings.UpdateFromDB)
                                            {
                                                simpleElement.Name = databaseElem.Name;
                                                simpleElement.Creator = databaseElem.GetAttributeValue(Settings.CreatorAttribute);
                                            }
                                            var submitted = (databaseElem.GetAttributeValue(Settings.SubmittedAttribute) ?? "").ToLower();
                                            // Items already marked "yes" or "да" are skipped
                                            // without being cached, so each later airing of them
                                            // is looked up again.
                                            if (submitted == "yes" || submitted == "да")
                                            { //если элемент уже был включен в отчет                                                        
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            // A missing database entry is recorded as an error,
                                            // but the item is still kept if it has a creator.
                                            errorList.Add(string.Format(Resources.ElementNotFound, dbId));
                                        }
                                        // Items without a creator are neither reported nor cached,
                                        // so their later airings are checked again.
                                        if (simpleElement.Creator != null)
                                        {
                                            simpleElements.Add(dbId, simpleElement);
                                            result.Add(simpleElement);
                                        }
                                    }
                                }
                            }

                        }
                        //обработка исключения для записанного элемента
                        if (currentRecorded != null && block.Type == (int)BlockType.News && timeFrom != null)
                        {
                            // timeUntil is set whenever timeFrom is, so the cast cannot see null
                            // here.
                            currentRecorded.ExcludeInterval(new Interval(date + (TimeSpan)timeFrom, date + (TimeSpan)timeUntil));
                        }
                    }
                }
                // One step per day, matching progress.To set above.
                progress.Position++;
            }
            if (currentRecorded != null)
            {// если осталась незакрытая запись, то закрываем ее концом последнего дня
                // A recording never stopped is closed at midnight after the last day.
                currentRecorded.EndTime = dateUntil + timeSpanDay;
                result.Add(currentRecorded);
            }

            return result;
        }

        /// <summary>
        /// Clears the caller's reference before disposing anything, so the variable is null
        /// afterwards even if a Dispose throws; the format is disposed before the source.
        /// </summary>
        private static void DisposeSampleSrc(ref IDmSampleSrc sampleSrc, IDmAudioFormat audioFormat)
        {
            if (sampleSrc != null)
            {
                var source = sampleSrc;
                sampleSrc = null;
                audioFormat.Dispose();
                source.Dispose(); // при утилизации источника поток закрывается и освобождается от закрепленного файла
            }
        }

        /// <summary>
        /// Bitrate is stored in kbps and the media manager receives bit/s: 192 becomes 192000. A
        /// false result throws, which ConvertElements logs before moving to the next element.
        /// </summary>
        private ConvertedElement ConvertSimpleElement(SimpleElement element, string destination)
        {
            var converted = new ConvertedElement(element);
            var fileInfo = new FileInfo(destination);
            fileInfo.Directory.Create();
            if (!SolrovanEnvironment.DmManagerImpl.CopyFileAndConvertToMp3(fileInfo.FullName, element.MediaElem, Settings.Bitrate * 1000))
            {
                throw new Exception(string.Format("Can`t  copy and convert file {0}", element.MediaElem.FileName));
            }
            // The FileInfo was created before the file existed, so it must be refreshed before
            // Length is read.
            fileInfo.Refresh();
            converted.FileName = fileInfo.FullName;
            converted.FileSize = fileInfo.Length;

            return converted;
        }

        /// <summary>
        /// Joins the audio-log WAV files that cover each of the recording's intervals, after
        /// exclusions, into one MP3. Each day's records hold a start Time and a Path and are
        /// consumed from the front as time advances. If no file is found, no MP3 is written and
        /// null is returned.
        /// </summary>
        private ConvertedElement ConvertRecordedElement(RecordedElement element, string destination)
        {
            var converted = new ConvertedElement(element);
            FileInfo fileInfo = null;
            var audioLog = new AudioLog(Settings.AudioLogsFolderPath);
            AudioLog.Day currentAudioLogDay = null;
            List<AudioLog.Record> audioLogRecords = null;
            WaveFormat waveFormat = null;
            WaveFileReader waveReader = null;
            LameMP3FileWriter mp3Writer = null;
            try
            {
                foreach (var timeOnAir in element.GetIntervals())
                {
                    var timeBegin = timeOnAir.From;

                    // The record list is reloaded, and any open reader dropped, whenever the
                    // interval start differs from the open day's Date.
                    if (currentAudioLogDay == null || timeBegin != currentAudioLogDay.Date)
                    {
                        currentAudioLogDay = audioLog.OpenDay(timeBegin);
                        audioLogRecords = currentAudioLogDay.GetRecords();
                        if (waveReader != null)
                        {
                            waveReader.Dispose();
                            waveFormat = null;
                            waveReader = null;
                        }
                    }
                    // Drops records whose successor starts at or before timeBegin, so records[0]
                    // is the file containing it. With files at 09:00, 10:00 and 11:00 and an
                    // interval from 10:30, only 09:00 is dropped.
                    while (audioLogRecords.Count > 1 && audioLogRecords[1].Time <= timeBegin)
                    {
                        audioLogRecords.RemoveAt(0);
                        if (waveReader != null)
                        {
                            waveReader.Dispose();
                            waveFormat = null;
                            waveReader = null;
                        }
                    }

                    while (timeBegin < timeOnAir.Until)
                    {
                        // Opens the file for the first remaining record and takes its wave format.
                        while (waveReader == null && audioLogRecords.Count > 0)
                        {
                            waveReader = new WaveFileReader(audioLogRecords[0].Path);
                            if (waveReader == null)
                            {
                                audioLogRecords.RemoveAt(0);
                            }
                            waveFormat = waveReader.WaveFormat;
                        }

                        if (waveReader != null)
                        {
                            // The writer is created on the first audio found and uses that file's
                            // format for the whole MP3.
                            if (mp3Writer == null)
                            {
                                fileInfo = new FileInfo(destination);
                                fileInfo.Directory.Create();
                                mp3Writer = new LameMP3FileWriter(fileInfo.FullName, waveFormat, Settings.Bitrate, null);
                            }

                            // Only the part of the file inside the interval is copied: from the
                            // interval's start (or the file's) to its end (or the file's).
                            var fileBegin = audioLogRecords[0].Time;
                            // Copying starts at whichever is later, the interval start or the file
                            // start.
                            var from = timeBegin > fileBegin ? timeBegin : fileBegin;
                            waveReader.CurrentTime = from - fileBegin;
                            // Bytes up to the interval end, rounded down to whole sample frames.
                            // At 176400 B/s with BlockAlign 4, 2.5 s gives 441000 bytes; if the
                            // file ends sooner, reading stops early.
                            var bytes = (long)((timeOnAir.Until - from).TotalSeconds * waveFormat.AverageBytesPerSecond);
                            bytes -= bytes % waveFormat.BlockAlign;
                            // Reads about one second of audio per pass.
                            var buffer = new byte[waveFormat.AverageBytesPerSecond];
                            int read;
                            while (bytes > 0 && (read = waveReader.Read(buffer, 0, (int)Math.Min(buffer.Length, bytes))) > 0)
                            {
                                mp3Writer.Write(buffer, 0, read);
                                bytes -= read;
                            }

                            // The next file is opened only when the interval runs into it.
                            if (audioLogRecords.Count > 1 && audioLogRecords[1].Time < timeOnAir.Until)
                            {
                                audioLogRecords.RemoveAt(0);
                                timeBegin = audioLogRecords[0].Time;
                                if (waveReader != null)
                                {
                                    waveReader.Dispose();
                                    waveFormat = null;
                                    waveReader = null;
                                }
                            }
                            else
                            {
                                timeBegin = timeOnAir.Until;
                            }
                        }
                        else
                        {
                            // With no records left, the rest of the interval is skipped without
                            // audio.
                            timeBegin = timeOnAir.Until;
                        }
                    }
                }
            }
            finally
            {
                // Closing the writer here flushes the MP3 even after an exception, so the size
                // read next is final; FileName is set only if a writer was created.
                if (mp3Writer != null)
                {
                    mp3Writer.Dispose();
                    fileInfo.Refresh();
                    converted.FileName = fileInfo.FullName;
                    converted.FileSize = fileInfo.Length;
                }
                if (waveReader != null)
                {
                    waveReader.Dispose();
                    waveFormat = null;
                    waveReader = null;
                }
            }
            if (converted.FileName == null)
                return null;
            return converted;
        }

        /// <summary>
        /// Progress runs in milliseconds of total element duration. Each output is named after a
        /// running counter in 8-digit hex, so the 10th becomes 0000000a.mp3. The counter advances
        /// only when an element is added, so the next element reuses a failed element's name.
        /// </summary>
        public List<ConvertedElement> ConvertElements(IEnumerable<Element> elements)
        {
            progress.Position = 0;
            double totalDuration = 0;
            foreach (var elem in elements)
            {
                totalDuration += elem.Duration.TotalMilliseconds;
            }
            progress.To = totalDuration;

            var converted = new List<ConvertedElement>();
            foreach (var elem in elements)
            {
                if (progress.IsCancelled())
                    break;
                var file = Path.Combine(TempFolderPath, Convert.ToString(converted.Count + 1, 16).PadLeft(8, '0')) + ".mp3";
                ConvertedElement convertedElement = null;
                try
                {
                    if (elem is SimpleElement)
                    {
                        convertedElement = ConvertSimpleElement((SimpleElement)elem, file);
                    }
                    else if (elem is RecordedElement)
                    {
                        convertedElement = ConvertRecordedElement((RecordedElement)elem, file);
                    }
                    if (convertedElement != null)
                    {
                        converted.Add(convertedElement);
                        // Corrects the total by the gap between converted and scheduled length.
                        // With 60 s scheduled and 58 s converted, To shrinks by 2000 ms and
                        // Position advances 58000 ms.
                        progress.To -= convertedElement.Duration.TotalMilliseconds - elem.Duration.TotalMilliseconds;
                        progress.Position += convertedElement.Duration.TotalMilliseconds;
                    }
                }
                catch (ElementStreamIsEmptyException ex)
                {
                    // A stream without audio is reported with the element's name; every other
                    // failure logs only its message, and the loop continues with the next element.
                    LogError(string.Format(Resources.ConvertingError, elem.Name, ex.Message));
                }
                catch (Exception ex)
                {
                    LogError(ex.Message);
                }
            }
            // The bar is forced to full, even after cancel or failed elements.
            progress.Position = progress.To;
            return converted;
        }

        public void CreateReport(IEnumerable<ConvertedElement> convertedElements)
        {
            // DiskSize is in megabytes: 700 becomes 734003200 bytes. OutputFolderPath must already
            // be set by DoProgressive.
            var report = new Report(Settings.TemplatePath, OutputFolderPath, Settings.DiskSize * 1024L * 1024L, Settings.ReportType);
            foreach (var convertedElement in convertedElements)
            {
                report.Add(convertedElement);
            }
            report.SaveReport();
        }

        public event Action OnComplete;
        public event Action OnCancel;
        public event Action<Exception> OnError;

        public void Cancel()
        {
            progress.Cancel();
        }

        /// <summary>
        /// Exceptions thrown before the task starts reach OnError on the caller's thread.
        /// OnComplete, OnCancel and errors from conversion fire on the task's thread.
        /// </summary>
        public void DoProgressive(IProgressCallback iprogr)
        {
            try
            {
                progress = new ProgressCallbackProxy(iprogr);
                // The timestamp keeps each run in its own folder under the configured output
                // folder.
                OutputFolderPath = Path.Combine(Settings.OutputFolderPath, Schedule.Name + " - " + DateTime.Now.ToString("yyyyMMddHHmmss"));
                LogMessage(string.Format(Resources.ProcessStart, Schedule.Name, OutputFolderPath), Sys.EVT_LOG_TYPE.LOG_DEFAULT);

                var time = DateTime.Now;
                progress.Title = "Чтение расписаний";
                // Schedules are read synchronously, before the background task starts.
                var elements = GetElements();
                progress.Title = "Сохранение звуковых файлов";
                new Task(() =>
                {
                    try
                    {
                        var convertedElements = ConvertElements(elements);
                        try
                        {
                            if (progress.IsCancelled())
                            {
                                if (OnCancel != null) OnCancel();
                            }
                            else
                            {
                                CreateReport(convertedElements);
                                // Five slots indexed by media type minus 1 hold the attribute
                                // named by SubmittedAttribute. An attribute of unknown type fills
                                // every slot and ends the search.
                                var attributes = new Solrovan.Attribute[5];
                                foreach (Sys.DbAttributeInfo attr in SolrovanEnvironment.MdbEngineImpl.GetAttributes())
                                {
                                    if (attr.Name != Settings.SubmittedAttribute)
                                        continue;
                                    if (attr.Type == MediaType.MediaTypeUnknown)
                                    {
                                        for (var i = 0; i < attributes.Length; i++)
                                            attributes[i] = attr;
                                        break;
                                    }
                                    attributes[(int)attr.Type - 1] = attr;
                                }
                                var attributeMissingMessageShowed = Enumerable.Repeat(false, 5).ToArray();
                                foreach (var convertedElement in convertedElements)
                                {
                                    // Elements without a database id are not marked.
                                    if (convertedElement.DbId == 0) continue;
                                    IMediaElem simpleElement = SolrovanEnvironment.MdbEngineImpl.FindElemByDbId(convertedElement.DbId);
                                    if (simpleElement == null)
                                        continue;
                                    // Types below 1 fall back to slot 2.
                                    int index = (int)simpleElement.Type - 1;
                                    if (index < 0)
                                        index = 2;
                                    var attr = attributes[index];
                                    if (attr == null)
                                    {
                                        // A missing attribute is reported only once per slot.
                                        if (!attributeMissingMessageShowed[index])
                                        {
                                            attributeMissingMessageShowed[index] = true;
                                            errorList.Add(string.Format(Resources.AttributeMissing, Settings.SubmittedAttribute));
                                        }
                                        continue;
                                    }
                                    // Writing the submitted attribute back to the database lets
                                    // GetElements skip these items on later runs when the stored
                                    // value reads yes or да.
                                    simpleElement.SetAttibuteValues(attr, new[] { new AttributeValue(Resources.Yes) }.ToList());
                                    SolrovanEnvironment.MdbEngineImpl.MdbInsert(simpleElement);
                                }
                                // Emptying the list makes the finally block keep the files just
                                // used for the report; it deletes temp MP3s only after cancel or
                                // an exception.
                                convertedElements.Clear();
                                LogMessage(string.Format(Resources.ProcessComplete, (DateTime.Now - time).ToString("hh\\:mm\\:ss")), Sys.EVT_LOG_TYPE.LOG_DEFAULT);
                                if (OnComplete != null) OnComplete();
                            }
                        }
                        finally
                        {
                            foreach (var converted in convertedElements)
                            {
                                try
                                {
                                    File.Delete(converted.FileName);
                                }
                                catch (Exception ex)
                                {
                                    LogError(ex.Message);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (OnError != null)
                            OnError(ex);
                    }
                }).Start();
            }
            catch (Exception ex)
            {
                if (OnError != null)
                    OnError(ex);
            }
        }

        /// <summary>
        /// Reads the chosen audio stream in one-second portions from `from` until `until`, trimming
        /// the last portion to end at `until`, and writes the raw bytes to the MP3. It returns
        /// false on cancel or on reaching `until`, and true when the source runs out. DmTime values
        /// are scaled by the source duration's ticks.
        /// </summary>
        public bool WriteSamples(LameMP3FileWriter mp3Writer, IDmSampleSrc sampleSrc, int audioStreamIndex, TimeSpan from, TimeSpan until)
        {
            IDmSample sample = SolrovanEnvironment.DmManagerImpl.CreateMediaSample(sampleSrc.Streams);
            DmFractional scale = sampleSrc.Duration.Ticks;

            // устанавливаем позицию просмотра в начало фрагмента
            sample.AudioPosition = (from < TimeSpan.Zero ? TimeSpan.Zero : from).AsDmTime(scale);

            // выбираем размер минимального куска
            DmTime portion = TimeSpan.FromSeconds(1).AsDmTime(scale);
            sample.AudioDuration = portion;

            byte[] buffer = null;

            // если получилось считать очередной сэмпл
            while (sampleSrc.GetMediaSample(sample))
            {
                // если нажали отмена
                if (progress.IsCancelled())
                    return false;
                // если вышли за пределы обрабатываемого фрагмента
                if (sample.AudioPosition.AsTime() >= until)
                    return false;

                // если кусок сэмпла вышел за пределы обрабатываемого фрагмента
                if ((sample.AudioPosition + sample.AudioDuration).AsTime() > until)
                    // отрезаем
                    sample.AudioDuration = (until - sample.AudioPosition.AsTime()).AsDmTime(scale);

                // получаем указатель на кусок из сэмпла
                IDmBuffer buf = sample.Buffers[audioStreamIndex];
                // если под буфер для сэмпла создавали или размер буфера изменился
                if (buffer == null || buffer.Length < buf.DataSize)
                    // (задаем тот же размер для буфера сэмпла)
                    buffer = new byte[buf.DataSize];

                // копируем звук из куска
                Marshal.Copy(buf.GetRawData(), buffer, 0, buf.DataSize);

                // сохраняем в поток
                mp3Writer.Write(buffer, 0, buf.DataSize);

                // перемещаем позицию просмотра звука в конец сэмпла
                sample.AudioPosition += sample.AudioDuration;
            }
            return true;
        }
        /// <summary>
        /// конвертація sampleSrc в mp3Writer
        /// </summary>
        public void WriteSamples(LameMP3FileWriter mp3Writer, IDmSampleSrc sampleSrc, TimeSpan from, TimeSpan until)
        {
            int audioStreamIndex;
            // A source without an audio stream throws ElementStreamIsEmptyException, which
            // ConvertElements reports with the element's name.
            var audioFormat = sampleSrc.GetAudioFormat(out audioStreamIndex);
            if (audioFormat == null)
            {
                throw new ElementStreamIsEmptyException();
            }
            try
            {
                WriteSamples(mp3Writer, sampleSrc, audioStreamIndex, from, until);
            }
            finally
            {
                audioFormat.Dispose();
            }
        }

        public void WriteSamples(LameMP3FileWriter mp3Writer, IDmSampleSrc sampleSrc)
        {
            // With MaxValue as the end, `until` is never reached, so writing stops only at the end
            // of the source or on cancel.
            WriteSamples(mp3Writer, sampleSrc, TimeSpan.Zero, TimeSpan.MaxValue);
        }

        public void SaveAsMp3(IDmSampleSrc sampleSrc, string outFileName, int bitrate)
        {
            int audioStreamIndex;
            var audioFormat = sampleSrc.GetAudioFormat(out audioStreamIndex);
            if (audioFormat == null)
            {
                throw new ElementStreamIsEmptyException();
            }
            try
            {
                // The writer is closed by using before the format is disposed in finally.
                using (LameMP3FileWriter mp3Writer = new LameMP3FileWriter(outFileName, audioFormat.AsWaveFormat(), bitrate, null))
                {
                    WriteSamples(mp3Writer, sampleSrc, audioStreamIndex, TimeSpan.Zero, TimeSpan.MaxValue);
                }
            }
            finally
            {
                audioFormat.Dispose();
            }
        }
    }
}
