using System;
using System.Collections.Generic;
using belmerel.io;
using belmerel.app;

namespace belmerel.objects
{
    /// <summary>
    /// Serialized whole to DefaultFilename, so every field, including _extra, is part of the saved
    /// file.
    /// </summary>
    [Serializable]
    class Masterpiece
    {
        const String DefaultFilename = "belmerel.mp";
        int _caretPositionLeft;
        int _caretPositionRight;
        private readonly Dictionary<String,Object> _extra = new Dictionary<string, object>();
        String _masterpiece;
        TimeSpan _singleWritingTime;

        TimeSpan _totalWritingTime;
        double _verticalScrollbarPosition;

        public Masterpiece()
        {
            _caretPositionLeft = 0;
            _caretPositionRight = 8;
            setVerticalScrollbarPosition(0);
            _masterpiece = "开始您的写作..";
            _totalWritingTime = new TimeSpan();
            _singleWritingTime = new TimeSpan();
        }

        internal void setVerticalScrollbarPosition(double value)
        {
            _verticalScrollbarPosition = value;
        }

        internal double getVerticalScrollbarPosition()
        {
            return _verticalScrollbarPosition;
        }

        internal void setCaretPositionLeft(int value)
        {
            _caretPositionLeft = value;
        }

        internal int getCaretPositionLeft()
        {
            return _caretPositionLeft;
        }

        internal void setCaretPositionRight(int value)
        {
            _caretPositionRight = value;
        }

        internal int getCaretPositionRight()
        {
            return _caretPositionRight;
        }

        public void SetMasterpiece(String value)
        {
            _masterpiece = value;
        }


        public String GetMasterpiece()
        {
            return _masterpiece;
        }

        public TimeSpan GetTotalWritingTime()
        {
            return _totalWritingTime;
        }

        public TimeSpan GetSingleWritingTime()
        {
            return _singleWritingTime;
        }

        public void TimerTicks()
        {
            // Each call adds exactly one second to both counters, so the caller must invoke this
            // once per elapsed second.
            _totalWritingTime = _totalWritingTime.Add(new TimeSpan(0, 0, 1));
            _singleWritingTime = _singleWritingTime.Add(new TimeSpan(0, 0, 1));
        }

        public static Masterpiece LoadMasterpiece()
        {
            try
            {
                Masterpiece p = IOManager<Masterpiece>.loadSerialization(AppDomain.CurrentDomain.BaseDirectory + DefaultFilename);
                // Only the total time carries over between runs; the single-session counter
                // restarts at zero after each load.
                p._singleWritingTime = new TimeSpan();
                return p;
            }
            catch (Exception)
            {
                // Any load failure, such as a missing or unreadable file, yields the default
                // placeholder document.
                return new Masterpiece();
            }
        }

        public static void SaveMasterpiece(Masterpiece mp)
        {
            // Unlike loading, save failures are not caught here and reach the caller.
            IOManager<Masterpiece>.saveSerialization(mp, AppDomain.CurrentDomain.BaseDirectory + DefaultFilename);
        }

        public int GetWordCount()
        {
            return Util.CountWords(_masterpiece);
        }
    }
}
