/*
 * Tests that a saved work loads back whole, that saving over a damaged work file keeps that file's
 * content, and how Util.CountWords counts.
 */
using System;
using System.IO;
using System.Linq;
using belmerel.app;
using belmerel.objects;
using Xunit;

namespace belmerel.tests
{
    public class MasterpieceTests
    {
        [Fact]
        public void SavedWorkLoadsBackWithItsViewAndTotalTime()
        {
            var work = new Masterpiece();
            work.SetMasterpiece("第一章 It begins");
            work.setCaretPositionLeft(3);
            work.setCaretPositionRight(7);
            work.setVerticalScrollbarPosition(120.5);
            work.TimerTicks();
            work.TimerTicks();
            Masterpiece.SaveMasterpiece(work);

            var loaded = Masterpiece.LoadMasterpiece();

            Assert.Equal("第一章 It begins", loaded.GetMasterpiece());
            Assert.Equal(3, loaded.getCaretPositionLeft());
            Assert.Equal(7, loaded.getCaretPositionRight());
            Assert.Equal(120.5, loaded.getVerticalScrollbarPosition());
            // Two TimerTicks give 2 seconds of total time, which survives the save, while the
            // loaded work's single writing time is 0.
            Assert.Equal(2, loaded.GetTotalWritingTime().TotalSeconds);
            Assert.Equal(0, loaded.GetSingleWritingTime().TotalSeconds);
        }

        [Fact]
        public void DamagedWorkFileIsNotOverwrittenByTheNextSave()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            // Plain text is not a saved work, yet loading must still return one, and the next save
            // must leave exactly one belmerel.mp* file with the old text.
            File.WriteAllText(folder + "belmerel.mp", "我的稿子");

            Masterpiece.SaveMasterpiece(Masterpiece.LoadMasterpiece());

            var kept = Directory.GetFiles(folder, "belmerel.mp*").Where(f => File.ReadAllText(f) == "我的稿子").ToList();
            Assert.Single(kept);
            File.Delete(kept[0]);
        }

        [Fact]
        public void WordsCountLatinRunsOnceAndEachChineseCharacter()
        {
            // Latin runs count once and are split by spaces but not by apostrophes or commas; each
            // Chinese character counts alone, so "第一章 It" is 3 + 1 and "a中b文" is 4.
            Assert.Equal(2, Util.CountWords("hello  world"));
            Assert.Equal(1, Util.CountWords("don't,stop"));
            Assert.Equal(4, Util.CountWords("第一章 It"));
            Assert.Equal(4, Util.CountWords("a中b文"));
        }
    }
}
