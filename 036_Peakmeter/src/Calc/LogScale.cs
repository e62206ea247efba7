using System;
using System.Windows;

namespace Peakmeter.Calc
{
    /// <summary>
    /// Maps a value (negated dB: 0 at the top of the meter, growing downward) to a pixel ordinate.
    /// The two points give the ends of the range, e.g. (-dbTop, 0) and (-dbBottom, height). Up to
    /// the offset the scale is linear; beyond it the distance from the offset is bent by the
    /// coefficient, as PeakMeterStereoControl.GetScaleCoeff gives it: 1 linear, 0.5 square root,
    /// 0 logarithmic.
    /// </summary>
    public class LogScale
    {
        private readonly Point _p0;
        private readonly Point _p1;
        private readonly double _offset;
        private readonly double _scale;

        public LogScale(Point[] points, double offset, double scale)
        {
            _p0 = points[0];
            _p1 = points[1];
            _offset = offset;
            _scale = scale;
        }

        public double GetY(double x)
        {
            double f0 = Bend(_p0.X), f1 = Bend(_p1.X);
            if (f1 == f0)
                return _p0.Y;
            return _p0.Y + (Bend(x) - f0) * (_p1.Y - _p0.Y) / (f1 - f0);
        }

        private double Bend(double x)
        {
            double u = x - _offset;
            if (u <= 0)
                return x;
            double bent = _scale == 0 ? Math.Log(1 + u) : (Math.Pow(1 + u, _scale) - 1) / _scale;
            return _offset + bent;
        }
    }
}
