using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using QuabeLix.DrawTools.Draw;
using QuabeLix.DrawTools.Draw.Surface;
using QuabeLix.DrawTools.Enums;
using QuabeLix.Version;
using QuabeLix.Version.Enums;

namespace QuabeLix.DrawTools.Utils
{
	/// <summary>
	/// Builds the drawing objects back from their XML, as SeanceEntrainement.toXML writes it.
	/// </summary>
	public class XmlToDDObject
	{
		/// <summary>
		/// Raised as the loading goes on; the sender is the percent done, boxed as an int.
		/// </summary>
		public event EventHandler PercentDone;

		/// <summary>
		/// Reads a training session. A missing value keeps the new session's default.
		/// </summary>
		public SeanceEntrainement loadXMLSeanceEntrainement(string xml)
		{
			XmlDocument doc = new XmlDocument();
			// Spaces around a title or a key point are part of it.
			doc.PreserveWhitespace = true;
			doc.LoadXml(xml);

			XmlElement root = doc.DocumentElement;
			if(root == null || root.Name != "SeanceEntrainement")
				throw new XmlException("loadXMLSeanceEntrainement: not a training session");

			raisePercent(0);

			SeanceEntrainement seance = new SeanceEntrainement();
			XmlElement el;

			if((el = child(root, "ID")) != null)
				seance.ID = long.Parse(el.InnerText.Trim(), XmlGenUtils.XMLCulture);
			if((el = child(root, "IDBank")) != null)
				seance.IDBank = long.Parse(el.InnerText.Trim(), XmlGenUtils.XMLCulture);
			if((el = child(root, "Title")) != null)
				seance.Title = el.InnerText;
			if((el = child(root, "Language")) != null)
				seance.Language = el.InnerText.Trim();
			if((el = child(root, "Module")) != null)
				seance.Module = el.InnerText.Trim();
			if((el = child(root, "Sport")) != null)
				seance.Sport = readSport(el);

			// Without the list, the session supports its own sport.
			if((el = child(root, "SportsSupported")) != null)
			{
				List<SportInfo> sports = new List<SportInfo>();
				foreach(XmlElement s in children(el, "Sport"))
					sports.Add(readSport(s));
				seance.SportsSupported = sports.ToArray();
			}
			else
				seance.SportsSupported = new SportInfo[] { seance.Sport };

			if((el = child(root, "DatePractice")) != null)
				seance.DatePractice = readDate(el);
			if((el = child(root, "DateModified")) != null)
				seance.DateModified = readDate(el);

			XmlElement head = child(root, "Entete");
			if(head != null && (el = child(head, "Sequence")) != null)
			{
				readPtCles(el, seance.Entete.Sequence);
				seance.Entete.Sequence.leftLogo = readLogo(child(el, "LeftLogo"));
				seance.Entete.Sequence.rightLogo = readLogo(child(el, "RightLogo"));
			}

			raisePercent(10);

			XmlElement exs = child(root, "Exercices");
			List<XmlElement> exList = exs == null ? new List<XmlElement>() : children(exs, "Exercice");
			for(int i=0; i<exList.Count; i++)
			{
				seance.addExercice(readExercice(exList[i]));
				// The header counts for the first tenth, the exercises for the rest.
				raisePercent(10 + 90 * (i+1) / exList.Count);
			}
			if(exList.Count == 0)
				raisePercent(100);

			return seance;
		}

		private Exercice readExercice(XmlElement el)
		{
			Exercice ex = new Exercice();
			foreach(XmlElement s in children(el, "Sequence"))
			{
				ExerciceSequence seq = new ExerciceSequence();
				readPtCles(s, seq);
				ex.addExerciSeq(seq);
			}
			foreach(XmlElement s in children(el, "Surface"))
			{
				DrawSurface surface = new DrawSurface();
				XmlElement v;
				if((v = child(s, "AnimType")) != null)
					surface.AnimType = (AnimationType)Enum.Parse(typeof(AnimationType), v.InnerText.Trim(), true);
				if((v = child(s, "FlashAnimfilename")) != null)
					surface.FlashAnimfilename = v.InnerText;
				ex.addSurface(surface);
			}
			return ex;
		}

		private static void readPtCles(XmlElement el, ExerciceSequence seq)
		{
			foreach(XmlElement k in children(el, "KeyPoint"))
				seq.addPtCle(new TextField(k.InnerText));
		}

		/// <summary>
		/// A logo element gives a logo without image; none gives null.
		/// </summary>
		private static EnteteLogo readLogo(XmlElement el)
		{
			if(el == null)
				return null;

			EnteteLogo logo = new EnteteLogo();
			XmlElement v = child(el, "ImgScale");
			if(v != null)
				logo.ImgScale = int.Parse(v.InnerText.Trim(), XmlGenUtils.XMLCulture);
			return logo;
		}

		private static SportInfo readSport(XmlElement el)
		{
			return new SportInfo((TypeSubSports)Enum.Parse(typeof(TypeSubSports), el.InnerText.Trim(), true));
		}

		private static DateTime readDate(XmlElement el)
		{
			// RoundtripKind keeps a UTC date in UTC instead of turning it into local time.
			return DateTime.Parse(el.InnerText.Trim(), XmlGenUtils.XMLCulture, DateTimeStyles.RoundtripKind);
		}

		private static XmlElement child(XmlNode node, string name)
		{
			foreach(XmlNode n in node.ChildNodes)
			{
				if(n is XmlElement && n.Name == name)
					return (XmlElement)n;
			}
			return null;
		}

		private static List<XmlElement> children(XmlNode node, string name)
		{
			List<XmlElement> list = new List<XmlElement>();
			foreach(XmlNode n in node.ChildNodes)
			{
				if(n is XmlElement && n.Name == name)
					list.Add((XmlElement)n);
			}
			return list;
		}

		private void raisePercent(int percent)
		{
			if(PercentDone != null)
				PercentDone(percent, EventArgs.Empty);
		}
	}
}
