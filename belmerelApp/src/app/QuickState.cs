using System;
using System.Windows.Media;
using belmerel.io;
using belmerel.objects;

namespace belmerel.app
{
    [Serializable]
    class QuickState
    {
        const String DefaultFilename = "belmerel.qs";
        readonly System.Collections.Generic.Stack<Masterpiece> _masterpieces;
        public System.Collections.Generic.Dictionary<String, Object> PublicDomainStorage;
        #region 状态部分
        private belmerelInfoSlide _currentInfo;

        private belmerelTheme _currentTheme;
        private byte _fontColorB;
        private byte _fontColorG;
        private byte _fontColorR;
        private double _fontSize;
        private String _themePath;

        internal QuickState()
        {
            PublicDomainStorage = new System.Collections.Generic.Dictionary<string, object>();
            _masterpieces = new System.Collections.Generic.Stack<Masterpiece>();
            setCurrentInfo(belmerelInfoSlide.Timer);
            setCurrentTheme(belmerelTheme.Night);
            _fontSize = 16;
            _fontColorR = 0;
            _fontColorG = 255;
            _fontColorB = 255;
        }

        internal void pushMasterpiece(Masterpiece p)
        {
            _masterpieces.Push(p);
        }

        internal Masterpiece popMasterpiece()
        {
            if (_masterpieces.Count == 0) return new Masterpiece();
            return _masterpieces.Pop();
        }

        internal void setFontSize(double size)
        {
            _fontSize = size;
        }

        internal double getFontSize()
        {
            return _fontSize;
        }

        internal void setFontColor(Color color)
        {
            _fontColorR = color.R;
            _fontColorG = color.G;
            _fontColorB = color.B;
        }

        internal Color getFontColor()
        {
            return Color.FromRgb(_fontColorR, _fontColorG, _fontColorB);
        }

        internal belmerelInfoSlide getCurrentInfo()
        {
            return _currentInfo;
        }

        internal void setCurrentInfo(belmerelInfoSlide value)
        {
            _currentInfo = value;
        }

        internal belmerelTheme getCurrentTheme()
        {
            return _currentTheme;
        }

        internal void setCurrentTheme(belmerelTheme theme)
        {
            _currentTheme = theme;
            _themePath = _currentTheme == belmerelTheme.Night ? "/res/dark/" : "/res/light/";
        }

        internal string themeFile(string fileName)
        {
            return _themePath + fileName + ".png";
        }
        #endregion

        #region 信息槽位
        internal enum belmerelInfoSlide { Counter, Timer };

        internal enum belmerelTheme { Night,Day};
        #endregion

        #region 快速保存与还原
        internal static QuickState loadQuickState()
        {
            try
            {
                return IOManager<QuickState>.loadSerialization(AppDomain.CurrentDomain.BaseDirectory + DefaultFilename);
            }
            catch (Exception)
            {
                return new QuickState();
            }
        }

        internal static void saveQuickState(QuickState state)
        {
            IOManager<QuickState>.saveSerialization(state, AppDomain.CurrentDomain.BaseDirectory + DefaultFilename);
        }
        #endregion
    }
}
