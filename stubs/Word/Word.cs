// Stand-in for Word's COM interop assembly (Microsoft.Office.Interop.Word): Word can't run here.
// Only the members that ExportToWord calls. The documents' text is kept in memory; Activate()
// shows it as Word would, by writing each document's text to standard output.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Documents Documents { get; } = new Documents();

        public bool Visible { get; set; }

        public void Activate()
        {
            foreach (var document in Documents.Opened)
            {
                Console.WriteLine(document.Paragraphs.Text());
            }
        }
    }

    public class Documents
    {
        internal readonly List<Document> Opened = new List<Document>();

        public Document Add(ref object template, ref object newTemplate, ref object documentType, ref object visible)
        {
            var document = new Document();
            Opened.Add(document);
            return document;
        }
    }

    public class Document
    {
        public Paragraphs Paragraphs { get; } = new Paragraphs();
    }

    public class Paragraphs
    {
        readonly List<Paragraph> _paragraphs = new List<Paragraph>();

        /// <summary>
        /// The range is ignored and the paragraph always goes last here, whereas Word adds the new
        /// paragraph before the given range.
        /// </summary>
        public Paragraph Add(ref object range)
        {
            var paragraph = new Paragraph(this);
            _paragraphs.Add(paragraph);
            return paragraph;
        }

        internal void InsertAfter(Paragraph paragraph)
        {
            _paragraphs.Insert(_paragraphs.IndexOf(paragraph) + 1, new Paragraph(this));
        }

        internal string Text()
        {
            var text = new StringBuilder();
            foreach (var paragraph in _paragraphs)
            {
                text.Append(paragraph.Range.Text).Append('\r');
            }
            return text.ToString();
        }
    }

    public class Paragraph
    {
        public Paragraph(Paragraphs owner)
        {
            Range = new Range(owner, this);
        }

        public Range Range { get; }
    }

    public class Range
    {
        readonly Paragraphs _owner;
        readonly Paragraph _paragraph;

        internal Range(Paragraphs owner, Paragraph paragraph)
        {
            _owner = owner;
            _paragraph = paragraph;
        }

        public string Text { get; set; } = "";

        /// <summary>
        /// Word would also widen this range over the new paragraph; here the range stays on its own
        /// paragraph.
        /// </summary>
        public void InsertParagraphAfter()
        {
            _owner.InsertAfter(_paragraph);
        }
    }
}
