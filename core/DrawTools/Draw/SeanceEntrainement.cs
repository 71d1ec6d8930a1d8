using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using QuabeLix.DrawTools.Draw.Surface;
using QuabeLix.DrawTools.Utils;
using QuabeLix.Version;

namespace QuabeLix.DrawTools.Draw
{
	/// <summary>
	/// A training session (practice): its header and exercises, what the banks store about it,
	/// and a plain view of its text for the preview. XmlToDDObject reads back what toXML writes.
	/// </summary>
	public class SeanceEntrainement : Control
	{
		private const int MARGIN = 8;
		private const int INDENT = 16;
		private const int GAP = 6;
		private const int BULLET = 10;

		private long pID = -1;
		private long pIDBank = -1;
		private string pTitle = "";
		private string pLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		private string pModule = "none";
		private SportInfo pSport;
		private SportInfo[] pSportsSupported;
		private DateTime pDatePractice = DateTime.Now;
		private DateTime pDateModified = DateTime.Now;
		private Entete pEntete = new Entete();
		private List<Exercice> exercices = new List<Exercice>();

		// View
		private VScrollBar pScrollBar;
		private float pScrollPercent = 0;
		private int pTopOffset = 0;
		private int pContentWidth = 0;
		private Font titleFont;
		private Font boldFont;

		#region Constructor

		/// <summary>
		/// A new session is made for the program's sport and supports only that one.
		/// </summary>
		public SeanceEntrainement()
		{
			pSport = QuabelixVersion.progSport;
			pSportsSupported = new SportInfo[] { pSport };

			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.BackColor = Color.White;
			this.ForeColor = Color.Black;
			titleFont = new Font(this.Font.FontFamily, this.Font.Size * 1.5f, FontStyle.Bold);
			boldFont = new Font(this.Font, FontStyle.Bold);

			// Hidden until the preview finds the session taller than its window.
			pScrollBar = new VScrollBar();
			pScrollBar.Visible = false;
			pScrollBar.Minimum = 0;
			pScrollBar.ValueChanged += new EventHandler(Seance_vScrollBar_ValueChanged);
			this.Controls.Add(pScrollBar);
		}

		#endregion

		#region Session values

		public long ID
		{
			get { return pID; }
			set { pID = value; }
		}

		/// <summary>
		/// The bank the session is saved in.
		/// </summary>
		public long IDBank
		{
			get { return pIDBank; }
			set { pIDBank = value; }
		}

		public string Title
		{
			get { return pTitle; }
			set
			{
				pTitle = value == null ? "" : value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Number of drills, that is of exercises.
		/// </summary>
		public long NBDrills
		{
			get { return exercices.Count; }
		}

		/// <summary>
		/// Two-letter language of the session's text.
		/// </summary>
		public string Language
		{
			get { return pLanguage; }
			set { pLanguage = value == null ? "" : value; }
		}

		/// <summary>
		/// The add-in the session needs; "none" for the base program.
		/// </summary>
		public string Module
		{
			get { return pModule; }
			set { pModule = value == null ? "" : value; }
		}

		/// <summary>
		/// The sport the session was made for.
		/// </summary>
		public SportInfo Sport
		{
			get { return pSport; }
			set { pSport = value; }
		}

		/// <summary>
		/// Sports the session can be used for (a template lists them).
		/// </summary>
		public SportInfo[] SportsSupported
		{
			get { return pSportsSupported; }
			set { pSportsSupported = value == null ? new SportInfo[0] : value; }
		}

		public DateTime DatePractice
		{
			get { return pDatePractice; }
			set { pDatePractice = value; }
		}

		public DateTime DateModified
		{
			get { return pDateModified; }
			set { pDateModified = value; }
		}

		public Entete Entete
		{
			get { return pEntete; }
		}

		public int ExerciceCount()
		{
			return exercices.Count;
		}

		/// <summary>
		/// The i-th exercise, from 0.
		/// </summary>
		public Exercice getExercice(int i)
		{
			return exercices[i];
		}

		public void addExercice(Exercice ex)
		{
			exercices.Add(ex);
			this.Invalidate();
		}

		/// <summary>
		/// False when the session was made for another sport than the program's.
		/// </summary>
		public bool isCompatible()
		{
			return pSport != null && pSport.SubSport == QuabelixVersion.progSport.SubSport;
		}

		#endregion

		#region XML

		/// <summary>
		/// The whole session as XML, without declaration; dates in XmlGenUtils.XMLCulture.
		/// Logo images are not written, only the logos' presence and scale.
		/// </summary>
		public string toXML()
		{
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			settings.Indent = true;
			settings.IndentChars = "\t";
			// Keeps a "\r" of the text through the parser.
			settings.NewLineHandling = NewLineHandling.Entitize;

			using(XmlWriter w = XmlWriter.Create(sb, settings))
			{
				w.WriteStartElement("SeanceEntrainement");
				w.WriteElementString("ID", pID.ToString(XmlGenUtils.XMLCulture));
				w.WriteElementString("IDBank", pIDBank.ToString(XmlGenUtils.XMLCulture));
				w.WriteElementString("Title", pTitle);
				w.WriteElementString("Language", pLanguage);
				w.WriteElementString("Module", pModule);
				if(pSport != null)
					w.WriteElementString("Sport", pSport.SubSport.ToString());

				w.WriteStartElement("SportsSupported");
				foreach(SportInfo si in pSportsSupported)
					w.WriteElementString("Sport", si.SubSport.ToString());
				w.WriteEndElement();

				w.WriteElementString("DatePractice", pDatePractice.ToString("o", XmlGenUtils.XMLCulture));
				w.WriteElementString("DateModified", pDateModified.ToString("o", XmlGenUtils.XMLCulture));

				w.WriteStartElement("Entete");
				w.WriteStartElement("Sequence");
				writePtCles(w, pEntete.Sequence);
				writeLogo(w, "LeftLogo", pEntete.Sequence.leftLogo);
				writeLogo(w, "RightLogo", pEntete.Sequence.rightLogo);
				w.WriteEndElement();
				w.WriteEndElement();

				w.WriteStartElement("Exercices");
				foreach(Exercice ex in exercices)
				{
					w.WriteStartElement("Exercice");
					for(int j=0; j<ex.sequenceCount(); j++)
					{
						w.WriteStartElement("Sequence");
						writePtCles(w, ex.getExerciSeq(j));
						w.WriteEndElement();
					}
					for(int j=0; j<ex.surfaceCount(); j++)
					{
						DrawSurface s = ex.getSurface(j);
						w.WriteStartElement("Surface");
						w.WriteElementString("AnimType", s.AnimType.ToString());
						w.WriteElementString("FlashAnimfilename", s.FlashAnimfilename);
						w.WriteEndElement();
					}
					w.WriteEndElement();
				}
				w.WriteEndElement();

				w.WriteEndElement();
			}
			return sb.ToString();
		}

		private static void writePtCles(XmlWriter w, ExerciceSequence seq)
		{
			for(int k=0; k<seq.getPtCleCount(); k++)
				w.WriteElementString("KeyPoint", ((TextField)seq.getPtCle(k)).StraightText);
		}

		private static void writeLogo(XmlWriter w, string name, EnteteLogo logo)
		{
			if(logo != null)
			{
				w.WriteStartElement(name);
				w.WriteElementString("ImgScale", logo.ImgScale.ToString(XmlGenUtils.XMLCulture));
				w.WriteEndElement();
			}
		}

		#endregion

		#region View

		/// <summary>
		/// The preview's scroll bar, at the right edge; hidden until the preview shows it.
		/// </summary>
		public VScrollBar Seance_vScrollBar
		{
			get { return pScrollBar; }
		}

		/// <summary>
		/// Scroll position in percent of the scroll bar's Maximum (0 to 100).
		/// </summary>
		public float scrollPercent
		{
			get { return pScrollPercent; }
			set { pScrollPercent = Math.Max(0, Math.Min(100, value)); }
		}

		/// <summary>
		/// Pixels the content is moved up by.
		/// </summary>
		public int topOffset
		{
			get { return pTopOffset; }
			set
			{
				pTopOffset = Math.Max(0, value);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Height needed to show the whole session when its content is width pixels wide.
		/// </summary>
		public int Cont_HeightRequired(int width, int height, int unused1, int unused2)
		{
			using(Bitmap bmp = new Bitmap(1, 1))
			using(Graphics g = Graphics.FromImage(bmp))
			{
				return layout(g, width, false);
			}
		}

		/// <summary>
		/// Lays the view out for content w pixels wide: the scroll bar goes at the right edge,
		/// full height; then repaints.
		/// </summary>
		public void ResizeAll(int w, int h)
		{
			pContentWidth = w;
			pScrollBar.SetBounds(Math.Max(0, this.ClientSize.Width - pScrollBar.Width), 0, pScrollBar.Width, Math.Max(h, this.ClientSize.Height));
			this.Invalidate();
		}

		private void Seance_vScrollBar_ValueChanged(object sender, EventArgs e)
		{
			pScrollPercent = pScrollBar.Maximum > 0 ? pScrollBar.Value * 100f / pScrollBar.Maximum : 0;
			topOffset = pScrollBar.Value;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int width = pContentWidth > 0 ? pContentWidth : this.ClientSize.Width;
			layout(e.Graphics, width, true);
		}

		/// <summary>
		/// Measures, and draws when asked, the lines of the view: the title, the header's key
		/// points, then each exercise's number and key points. Returns the height used.
		/// </summary>
		private int layout(Graphics g, int width, bool draw)
		{
			float y = MARGIN;

			y = line(g, pTitle, titleFont, MARGIN, y, width, draw) + GAP;

			EnteteSequence head = pEntete.Sequence;
			for(int k=0; k<head.getPtCleCount(); k++)
				y = keyPoint(g, ((TextField)head.getPtCle(k)).StraightText, MARGIN, y, width, draw);
			if(head.getPtCleCount() > 0)
				y += GAP;

			for(int i=0; i<exercices.Count; i++)
			{
				Exercice ex = exercices[i];
				y = line(g, "Exercise " + (i+1).ToString(), boldFont, MARGIN, y, width, draw);
				for(int j=0; j<ex.sequenceCount(); j++)
				{
					ExerciceSequence seq = ex.getExerciSeq(j);
					for(int k=0; k<seq.getPtCleCount(); k++)
						y = keyPoint(g, ((TextField)seq.getPtCle(k)).StraightText, MARGIN + INDENT, y, width, draw);
				}
				y += GAP;
			}

			return (int)Math.Ceiling(y) + MARGIN;
		}

		/// <summary>
		/// A key point after a dash, its wrapped lines under its first one.
		/// </summary>
		private float keyPoint(Graphics g, string text, int left, float y, int width, bool draw)
		{
			line(g, "-", this.Font, left, y, width, draw);
			return line(g, text, this.Font, left + BULLET, y, width, draw);
		}

		/// <summary>
		/// One text, wrapped at the width; returns the top of the next line.
		/// </summary>
		private float line(Graphics g, string text, Font font, int left, float y, int width, bool draw)
		{
			float avail = Math.Max(width - left - MARGIN, 10);
			SizeF size = g.MeasureString(text == "" ? " " : text, font, (int)avail);
			float h = Math.Max(size.Height, font.GetHeight(g));

			if(draw)
			{
				float top = y - pTopOffset;
				if(top + h >= 0 && top <= this.ClientSize.Height)
				{
					using(SolidBrush brush = new SolidBrush(this.ForeColor))
						g.DrawString(text, font, brush, new RectangleF(left, top, avail, h));
				}
			}
			return y + h;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(titleFont != null)
					titleFont.Dispose();
				if(boldFont != null)
					boldFont.Dispose();
				titleFont = null;
				boldFont = null;
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
