/*
 * Measures the WPF frame rate. Between OnInit and OnClean, every rendering callback adds one
 * frame, and a one-second timer turns the count into Fps. After every 60 samples it stores their
 * rounded mean as AverageFps with a UTC timestamp, which the system report reads.
 */
namespace RoomsHost.Common.Helpers
{
    using RoomsHost.Utils.Logger;
    using RoomsHost.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Media;
    using System.Windows.Threading;

    public class RoomsMoniter : ViewModelBase
    {
        public static RoomsMoniter Instance { get; } = new RoomsMoniter();

        private int _frameCount = 0;
        /// <summary>
        /// Not started until the first timer tick calls Restart, so the first sample has zero
        /// elapsed time and records 0.
        /// </summary>
        private Stopwatch _stopwatch = new Stopwatch();
        private DispatcherTimer _timerFPS = new DispatcherTimer();
        private double _fps = -1;
        private List<double> _historyFps = new List<double>();

        public double AverageFps { get; private set; } = -1;
        private bool _isEnable;

        public bool HasDate { get; private set; } = false;
        public string UpdatedUtcTimeStamp { get; private set; } = string.Empty;

        public RoomsMoniter()
        {
            _timerFPS.Interval = TimeSpan.FromSeconds(1);
            _timerFPS.Tick += OnTimerFpsCalc;
        }

        public bool IsEnable
        {
            get => _isEnable;
            set => OnPropertyChanged(ref _isEnable, value);
        }

        public double Fps
        {
            get => _fps;
            private set => OnPropertyChanged(ref _fps, value);
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            // Frames counted before this point are discarded, so the next sample starts from zero.
            _frameCount = 0;
            Fps = -1;
            CompositionTarget.Rendering += CompositionTarget_Rendering;
            _timerFPS.Start();
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
            _timerFPS.Stop();
            _stopwatch.Stop();
            base.OnClean(logTransInfo);
        }

        private void CompositionTarget_Rendering(object? sender, EventArgs e)
        {
            _frameCount++;
        }

        /// <summary>
        /// Divides frames by the elapsed seconds instead of assuming exactly one second: 58 frames
        /// over 1000 ms gives 58, and over 1160 ms gives 50.
        /// </summary>
        private void OnTimerFpsCalc(object? sender, EventArgs e)
        {
            var elaspsed = _stopwatch.Elapsed.TotalMilliseconds;
            if (elaspsed > 0)
            {
                Fps = Math.Round(_frameCount / (elaspsed / 1000));
            }
            else
            {
                Fps = 0;
            }
            _frameCount = 0;
            _stopwatch.Restart();
            _historyFps.Add(Fps);
            // The history is cleared after each average, so AverageFps covers 60 consecutive
            // samples and keeps its value until the next batch; -1 means no batch has completed
            // yet.
            if (_historyFps.Count == 60)
            {
                AverageFps = Math.Round(_historyFps.Average());
                UpdatedUtcTimeStamp = DateTimeUtil.GetNowUtcTimeStamp();
                _historyFps.Clear();
                if (!HasDate)
                {
                    HasDate = true;
                }
            }
        }
    }
}
