using System.Drawing;

namespace QuabeLix.DrawTools.Draw
{
	/// <summary>
	/// A logo of the header. Only its presence and scale go into the XML: a template loads its
	/// image from a file into TemplateLogoImage.
	/// </summary>
	public class EnteteLogo
	{
		private Image pImage;
		private Image pTemplateLogoImage;
		private int pImgScale = 100;

		public Image Image
		{
			get { return pImage; }
			set { pImage = value; }
		}

		/// <summary>
		/// The template's logo, drawn when Image is null.
		/// </summary>
		public Image TemplateLogoImage
		{
			get { return pTemplateLogoImage; }
			set { pTemplateLogoImage = value; }
		}

		/// <summary>
		/// Scale of the drawn image, in percent.
		/// </summary>
		public int ImgScale
		{
			get { return pImgScale; }
			set { pImgScale = value; }
		}
	}
}
