using System;
using Solrovan;

namespace D3API.Common
{
    /// <summary>
    /// Класс для одного канала (левого или правого). 
    /// Содержит информацию о Bar и Peak и Delay, держит параметры, на основе которых на вход NewPeak
    /// подается информация о текущем уровне сигнала
    /// </summary>
    public class MeterChannel {
        /// <summary>
        /// Ticks of the previous NewPeak call. It starts at 0, so the first call sees a very large
        /// gap and sets Bar and Peak straight to its input.
        /// </summary>
        long PrevTicks = 0;

        public float Bar = 0.0f;
        public float Peak = 0.0f;

        long PeakTime = 0;
        
        /// <summary>
        /// The peak is held this long before it starts to fall: 3 s in 100 ns ticks.
        /// </summary>
        long PeakHoldTime = 3 * TimeSpan.TicksPerSecond;

        float PeakFallDbSec = 15;
        float BarFallDbSec = 25;
        /// <summary>
        /// Inputs below -LowestDbfs dB are clamped, so levels never go under -150 dB by default.
        /// </summary>
        float LowestDbfs = 150;

        private readonly float DefaultFallDbSec = 6;

        /// <summary>
        /// Создтаться новый MeterChannle. По умолчанию
        /// </summary>
        public MeterChannel() {
            SetParams(PeakHoldTime, PeakFallDbSec, BarFallDbSec, LowestDbfs);
        }

        /// <summary>
        /// Вставить новые параметры таймера. 
        /// Это значения в абсолютных единицах.
        /// </summary>
        public void SetParams(long peak_hold_time, float peak_fall_db_sec, float bar_fall_db_sec, float lowes_dbfs) {
            PeakHoldTime = peak_hold_time;
            PeakFallDbSec = peak_fall_db_sec;
            BarFallDbSec = bar_fall_db_sec;
            LowestDbfs = lowes_dbfs;
            // Fall rates are never below 6 dB per second. A smaller or zero value is raised to 6.
            if (PeakFallDbSec < DefaultFallDbSec) {
                PeakFallDbSec = DefaultFallDbSec;
            }
            if (BarFallDbSec < DefaultFallDbSec) {
                BarFallDbSec = DefaultFallDbSec;
            }
        }

        /// <summary>
        /// Установить параметры отдачи. Это значения в зависимых единицах.
        /// </summary>
        public void SetParams(MeterDataSettings settings) {
            if (settings == null) {
                throw new DigiAssException("MeterDataSettings could not be null");
            }
            // Settings give the hold time in seconds, and it is converted to ticks here.
            // LowestDbfs keeps its current value.
            SetParams(
                (long)(settings.PeakHoldTime * TimeSpan.TicksPerSecond),
                settings.PeakFallDbSec,
                settings.BarFallDbSec,
                LowestDbfs);
        }

        /// <summary>
        /// Уровень в дб. Минус это тишина. Плюс это перегрузка.
        /// </summary>
        public void NewPeak(float chan) {
            if (chan < -LowestDbfs)
                chan = -LowestDbfs;

            long now = DateTime.Now.Ticks;
            long delta = DateTime.Now.Ticks - PrevTicks;
            PrevTicks = now;
            //delta это промежуток в тиках - Ticks = 10 в минус 7

            float peak_speed = 0;
            float bar_speed = 0;

            if( delta > 0 ) {
                // The fall for this interval is the rate times the elapsed seconds. For example,
                // 15 dB/s over 400000 ticks (40 ms) gives 0.6 dB.
                peak_speed = PeakFallDbSec / ( TimeSpan.TicksPerSecond / (float)delta );
                bar_speed = BarFallDbSec / ( TimeSpan.TicksPerSecond / (float)delta );
            }

            //Если последние данные приходили слишком давно 
            //это значит что был скачок - например уход со страницы
            //в такой ситуации сбрасываем до значения chan
            if(delta > 3 * TimeSpan.TicksPerSecond) {
                Bar=Peak=chan;
                PeakTime=now;
                return;
            }

            // An input at or above the peak raises it and restarts the hold timer.
            if( Peak <= chan ) {
                Peak = chan;
                PeakTime = now;
            } else {
                //Если прошло достаточно времени, уменьшаем Peak на peak_speed
                if(now - PeakTime > PeakHoldTime) {
                    // Once the hold time has passed, the peak drops by peak_speed per call but
                    // never below the current input.
                    float min_peak = Peak - peak_speed;
                    Peak = chan < min_peak ? min_peak : chan;
                }
            }

            //Аналогично для Bar
            if( Bar <= chan ) {
                Bar = chan;
            } else {
                // Bar has no hold time and falls from the first lower input, never below that
                // input. For example, Bar -10 with input -30 and bar_speed 1 gives -11.
                float max_bar = Bar - bar_speed;
                Bar = chan < max_bar ? max_bar : chan;
            }
        }
    }

    /// <summary>
    /// Содержит состояние аудиометра - правый и левый открытый поля класса типа MeterChannel и 
    /// функцию NewPeaks - передачи нового уровня сигнала
    /// </summary>
    public class MeterData {
        /// <summary>
        /// The two channels keep separate timing and decay state. The setters can replace one
        /// channel without touching the other.
        /// </summary>
        MeterChannel leftChannel = new MeterChannel();
        MeterChannel rightChannel = new MeterChannel();

        /// <summary>
        /// Левый канал.
        /// </summary>
        public MeterChannel LeftChannel {
            get { return leftChannel; }
            set { leftChannel = value; }
        }

        /// <summary>
        /// Правый канал.
        /// </summary>
        public MeterChannel RightChannel {
            get { return rightChannel; }
            set { rightChannel = value; }
        }

        /// <summary>
        /// Вставляет одинаковые параметры для обоих каналов
        /// </summary>
        public void SetParams(long peak_hold_time, float peak_fall_db_sec, float bar_fall_db_sec, float lowes_dbfs) {
            leftChannel.SetParams(peak_hold_time, peak_fall_db_sec, bar_fall_db_sec, lowes_dbfs);
            rightChannel.SetParams(peak_hold_time, peak_fall_db_sec, bar_fall_db_sec, lowes_dbfs);
        }

        public void SetParams(MeterDataSettings settings) {
            if (settings == null) {
                throw new DigiAssException("MeterDataSettings could not be null");
            }
            leftChannel.SetParams(settings);
            rightChannel.SetParams(settings);
        }

        /// <summary>
        /// Вставляет новые параметры для двух каналов. Взависимости для какого канала вызывать.
        /// </summary>
        public void NewPeaks(float l, float r) {
            // Left is updated before right, and each channel reads the clock itself.
            leftChannel.NewPeak(l);
            rightChannel.NewPeak(r);
        }
    }
}
