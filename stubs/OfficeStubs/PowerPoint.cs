// Stand-in for PowerPoint's object model (Microsoft.Office.Interop.PowerPoint): only the members
// that the add-in and the host stand-in call, working in memory. A deck is read from and written
// to a small XML file of the stand-in's own, not a real .pptx:
//   <presentation><tag name="" value=""/><slide title="" hidden="false"><notes/><tag/></slide></presentation>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public delegate void EApplication_WindowActivateEventHandler(Presentation Pres, DocumentWindow Wn);
    public delegate void EApplication_SlideSelectionChangedEventHandler(SlideRange SldRange);
    public delegate void EApplication_PresentationCloseEventHandler(Presentation Pres);
    public delegate void EApplication_PresentationSaveEventHandler(Presentation Pres);

    public enum PpSaveAsFileType
    {
        ppSaveAsOpenXMLShowMacroEnabled = 31
    }

    public class Application
    {
        public event EApplication_WindowActivateEventHandler WindowActivate;
        public event EApplication_SlideSelectionChangedEventHandler SlideSelectionChanged;
        public event EApplication_PresentationCloseEventHandler PresentationClose;
        public event EApplication_PresentationSaveEventHandler PresentationSave;

        public Application()
        {
            // The stub starts at 15.0 unless the host sets another, whereas PowerPoint reports the
            // version that is actually installed.
            Version = "15.0";
            Presentations = new Presentations(this);
        }

        /// <summary>15.0 is PowerPoint 2013; the host sets another from its command line.</summary>
        public string Version { get; set; }
        public Presentations Presentations { get; private set; }
        /// <summary>
        /// Null in this stub when no deck is open, whereas PowerPoint throws on reading
        /// ActivePresentation with no presentation open.
        /// </summary>
        public Presentation ActivePresentation { get; private set; }

        internal void activate(DocumentWindow aWindow)
        {
            ActivePresentation = aWindow.Presentation;
            WindowActivate?.Invoke(aWindow.Presentation, aWindow);
        }

        internal void select(SlideRange aRange)
        {
            SlideSelectionChanged?.Invoke(aRange);
        }

        internal void save(Presentation aPresentation)
        {
            PresentationSave?.Invoke(aPresentation);
        }

        internal void close(Presentation aPresentation)
        {
            PresentationClose?.Invoke(aPresentation);
            Presentations.remove(aPresentation);
            if (ActivePresentation == aPresentation)
            {
                ActivePresentation = null;
                // As in PowerPoint, another open deck's window, here the last opened, becomes the active one.
                if (Presentations.Count > 0)
                    Presentations[Presentations.Count].Windows[1].Activate();
            }
        }
    }

    public class Presentations : IEnumerable
    {
        private readonly Application fApplication;
        private readonly List<Presentation> fItems = new List<Presentation>();

        internal Presentations(Application aApplication)
        {
            fApplication = aApplication;
        }

        public int Count { get { return fItems.Count; } }

        public Presentation this[int Index] { get { return fItems[Index - 1]; } }

        public IEnumerator GetEnumerator()
        {
            return fItems.GetEnumerator();
        }

        /// <summary>A new deck that has never been saved, made the active one.</summary>
        public Presentation Add()
        {
            return open(new Presentation(fApplication, ""));
        }

        /// <summary>Reads a deck from the stand-in's XML file and makes it the active one.</summary>
        public Presentation Open(string FileName)
        {
            Presentation lPresentation = new Presentation(fApplication, System.IO.Path.GetFullPath(FileName));
            lPresentation.read(XDocument.Load(FileName).Root);
            return open(lPresentation);
        }

        private Presentation open(Presentation aPresentation)
        {
            aPresentation.Saved = MsoTriState.msoTrue;
            fItems.Add(aPresentation);
            aPresentation.Windows[1].Activate();
            return aPresentation;
        }

        internal void remove(Presentation aPresentation)
        {
            fItems.Remove(aPresentation);
        }
    }

    public class Presentation
    {
        internal Presentation(Application aApplication, string aFullName)
        {
            Application = aApplication;
            FullName = aFullName;
            Tags = new Tags(this);
            Slides = new Slides(this);
            Windows = new DocumentWindows(new DocumentWindow(this));
        }

        public Application Application { get; private set; }
        public Tags Tags { get; private set; }
        public Slides Slides { get; private set; }
        public DocumentWindows Windows { get; private set; }
        public MsoTriState Saved { get; set; }

        /// <summary>Empty while the deck has never been saved.</summary>
        public string FullName { get; private set; }

        public string Path
        {
            get { return (FullName == "") ? "" : System.IO.Path.GetDirectoryName(FullName); }
        }

        public void Save()
        {
            write();
        }

        /// <summary>
        /// A name without an extension gets the file type's, as PowerPoint does; the deck takes the
        /// new name.
        /// </summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            // ppSaveAsOpenXMLShowMacroEnabled is the only file type saved as here.
            if (!System.IO.Path.HasExtension(FileName))
                FileName += ".ppsm";
            // FileFormat and EmbedTrueTypeFonts are not read here: the deck is always written as
            // the stub's XML, whereas PowerPoint writes the file type that is asked for.
            FullName = System.IO.Path.GetFullPath(FileName);
            write();
        }

        public void Close()
        {
            Application.close(this);
        }

        internal void read(XElement aRoot)
        {
            Tags.read(aRoot);
            foreach (XElement lSlide in aRoot.Elements("slide"))
                Slides.add(new Slide(this, (string)lSlide.Attribute("title") ?? "", (string)lSlide.Element("notes") ?? "", (bool?)lSlide.Attribute("hidden") ?? false, lSlide));
        }

        private void write()
        {
            XElement lRoot = new XElement("presentation", Tags.write());
            foreach (Slide lSlide in Slides)
                lRoot.Add(lSlide.write());
            new XDocument(lRoot).Save(FullName);
            Saved = MsoTriState.msoTrue;
            // The stub raises PresentationSave after the file is written, whereas PowerPoint
            // raises it before the presentation is saved.
            Application.save(this);
        }
    }

    /// <summary>Names are case-insensitive, as in PowerPoint; a missing name reads "".</summary>
    public class Tags
    {
        private readonly Presentation fPresentation;
        private readonly Dictionary<string, string> fValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal Tags(Presentation aPresentation)
        {
            fPresentation = aPresentation;
        }

        public string this[string Name]
        {
            get
            {
                string lValue;
                return fValues.TryGetValue(Name, out lValue) ? lValue : "";
            }
        }

        public void Add(string Name, string Value)
        {
            fValues[Name] = Value;
            fPresentation.Saved = MsoTriState.msoFalse;
        }

        public void Delete(string Name)
        {
            if (fValues.Remove(Name))
                fPresentation.Saved = MsoTriState.msoFalse;
        }

        internal void read(XElement aOwner)
        {
            foreach (XElement lTag in aOwner.Elements("tag"))
                fValues[(string)lTag.Attribute("name")] = (string)lTag.Attribute("value");
        }

        internal IEnumerable<XElement> write()
        {
            return fValues.Select(lTag => new XElement("tag", new XAttribute("name", lTag.Key), new XAttribute("value", lTag.Value)));
        }
    }

    /// <summary>What Slides and SlideRange share: Count, a 1-based indexer and foreach.</summary>
    public abstract class SlideCollection : IEnumerable
    {
        protected readonly List<Slide> fItems = new List<Slide>();

        public int Count { get { return fItems.Count; } }

        public Slide this[int Index] { get { return fItems[Index - 1]; } }

        public IEnumerator GetEnumerator()
        {
            return fItems.GetEnumerator();
        }
    }

    public class Slides : SlideCollection
    {
        private readonly Presentation fPresentation;

        internal Slides(Presentation aPresentation)
        {
            fPresentation = aPresentation;
        }

        /// <summary>The slides at the given 1-based indexes.</summary>
        public SlideRange Range(int[] Index)
        {
            return new SlideRange(fPresentation.Application, Index.Select(i => this[i]));
        }

        internal void add(Slide aSlide)
        {
            fItems.Add(aSlide);
        }

        internal void remove(Slide aSlide)
        {
            fItems.Remove(aSlide);
            fPresentation.Saved = MsoTriState.msoFalse;
        }

        internal int indexOf(Slide aSlide)
        {
            return fItems.IndexOf(aSlide) + 1;
        }
    }

    public class SlideRange : SlideCollection
    {
        private readonly Application fApplication;

        internal SlideRange(Application aApplication, IEnumerable<Slide> aSlides)
        {
            fApplication = aApplication;
            fItems.AddRange(aSlides);
        }

        /// <summary>Selects these slides in the window, which raises SlideSelectionChanged.</summary>
        public void Select()
        {
            fApplication.select(this);
        }
    }

    public class Slide
    {
        private readonly Presentation fPresentation;

        internal Slide(Presentation aPresentation, string aTitle, string aNotes, bool aHidden, XElement aTags)
        {
            fPresentation = aPresentation;
            Title = aTitle;
            Tags = new Tags(aPresentation);
            Tags.read(aTags);
            SlideShowTransition = new SlideShowTransition(aPresentation, aHidden);
            NotesPage = new NotesPage(aNotes);
        }

        /// <summary>The stand-in's own: the text of the slide's title.</summary>
        public string Title { get; private set; }
        public Tags Tags { get; private set; }
        public SlideShowTransition SlideShowTransition { get; private set; }
        public NotesPage NotesPage { get; private set; }

        public int SlideIndex
        {
            get { return fPresentation.Slides.indexOf(this); }
        }

        /// <summary>Draws the slide's title on a blank image of the given size; PNG is the only filter.</summary>
        public void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight)
        {
            using (Bitmap lImage = new Bitmap(ScaleWidth, ScaleHeight))
            {
                using (Graphics lGraphics = Graphics.FromImage(lImage))
                using (Font lFont = new Font(FontFamily.GenericSansSerif, 8))
                {
                    lGraphics.Clear(Color.White);
                    lGraphics.DrawString(Title, lFont, Brushes.Black, new RectangleF(0, 0, ScaleWidth, ScaleHeight));
                }
                // FilterName is not read: the file is PNG whatever filter is named, whereas
                // PowerPoint exports in the format of the named filter.
                lImage.Save(FileName, ImageFormat.Png);
            }
        }

        public void Delete()
        {
            fPresentation.Slides.remove(this);
        }

        internal XElement write()
        {
            return new XElement("slide", new XAttribute("title", Title),
                new XAttribute("hidden", SlideShowTransition.Hidden == MsoTriState.msoTrue),
                new XElement("notes", NotesPage.Shapes[1].TextFrame.TextRange.Text), Tags.write());
        }
    }

    public class SlideShowTransition
    {
        private readonly Presentation fPresentation;
        private MsoTriState fHidden;

        internal SlideShowTransition(Presentation aPresentation, bool aHidden)
        {
            fPresentation = aPresentation;
            fHidden = aHidden ? MsoTriState.msoTrue : MsoTriState.msoFalse;
        }

        public MsoTriState Hidden
        {
            get { return fHidden; }
            set
            {
                fHidden = value;
                fPresentation.Saved = MsoTriState.msoFalse;
            }
        }
    }

    /// <summary>A slide's notes page: one text shape that holds the notes.</summary>
    public class NotesPage
    {
        internal NotesPage(string aNotes)
        {
            // A PowerPoint notes page also holds the slide image among its shapes, so there
            // Shapes[1] need not be the notes text as it always is here.
            Shapes = new Shapes(new Shape(aNotes));
        }

        public Shapes Shapes { get; private set; }
    }

    public class Shapes
    {
        private readonly Shape[] fItems;

        internal Shapes(params Shape[] aItems)
        {
            fItems = aItems;
        }

        public int Count { get { return fItems.Length; } }

        public Shape this[int Index] { get { return fItems[Index - 1]; } }
    }

    public class Shape
    {
        internal Shape(string aText)
        {
            TextFrame = new TextFrame(aText);
        }

        /// <summary>
        /// Always msoTrue in this stub, whereas in PowerPoint shapes without text, such as
        /// pictures, report msoFalse.
        /// </summary>
        public MsoTriState HasTextFrame { get { return MsoTriState.msoTrue; } }
        public TextFrame TextFrame { get; private set; }
    }

    public class TextFrame
    {
        internal TextFrame(string aText)
        {
            TextRange = new TextRange { Text = aText };
        }

        public TextRange TextRange { get; private set; }

        public void DeleteText()
        {
            TextRange.Text = "";
        }
    }

    public class TextRange
    {
        public string Text { get; set; }
    }

    public class DocumentWindows
    {
        private readonly DocumentWindow[] fItems;

        internal DocumentWindows(params DocumentWindow[] aItems)
        {
            fItems = aItems;
        }

        public DocumentWindow this[int Index] { get { return fItems[Index - 1]; } }
    }

    public class DocumentWindow
    {
        internal DocumentWindow(Presentation aPresentation)
        {
            Presentation = aPresentation;
        }

        public Presentation Presentation { get; private set; }

        /// <summary>Makes this window's deck the active one, which raises WindowActivate.</summary>
        public void Activate()
        {
            Presentation.Application.activate(this);
        }
    }
}
