/*
 * Specialises the manifold node for the HF diagram. It sets the node icon, draws a fixed-size
 * isometric sketch with dimension labels, and lays out six orthogonal views on a sheet sized from
 * the width, height and depth properties. It also reloads symbol images of child components after
 * deserialisation, edits the BOM dimensions through a dialog, and builds per-face text lists of
 * cavities and ports. Child components are nodes of type 3; those of type 33 or with Idf 12 are
 * left out of the image reload and both lists. The orthogonal drawing reuses DessinerDimensions in
 * print mode, temporarily switching the Graphics to pixel units.
 */
namespace HFDiagram
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.IO;
	using System.Runtime.Serialization;
	using System.Windows.Forms;

	using ASDiagram;

	using ASInterfaces;

	public class HFcManifold : AScManifold
	{
		public HFcManifold()
		{
		}

		/// <summary>
		/// The base initialisation runs first, and the icon is set afterwards. The icon is read
		/// from a manifest resource located through the runtime type, so the .ico must be embedded
		/// next to that type's namespace.
		/// </summary>
		public override void InitialiserSchema()
		{
			base.InitialiserSchema();
			base.Icon = new Icon(base.GetType(), "HFc15x15_Manifold.ico");
		}

		/// <summary>
		/// Draws at fixed pixel coordinates. With impression false (the on-screen panel), the text
		/// is yellow and the two titles are added. With impression true (the printed sheet), the
		/// text is black and the titles are omitted.
		/// </summary>
		protected override void DessinerDimensions(Graphics grfx, bool impression)
		{
			grfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			grfx.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Far;
			Font font = new Font("Arial", 12f, grfx.PageUnit);
			SolidBrush solidBrush = impression ? new SolidBrush(Color.Black) : new SolidBrush(Color.Yellow);
			if (!impression)
			{
				// Titles are centred on the panel width and bottom-aligned at y 20 and y 190
				// because LineAlignment is Far.
				grfx.DrawString(AScEnvironnement.Traduit("Vue Isométrique du Manifold"), font, solidBrush, this.panel_Dimensions.Width / 2, 20f, stringFormat);
				grfx.DrawString(AScEnvironnement.Traduit("Vues du Manifold"), font, solidBrush, this.panel_Dimensions.Width / 2, 190f, stringFormat);
			}
			string unite = string.Empty;
			// Only the exact string "metric" selects millimetres; any other value, including null,
			// falls through to inches.
			if (AScEnvironnement.DefaultMeasureSystem == "metric")
			{
				unite = AScEnvironnement.Traduit("mm");
			}
			else
			{
				unite = AScEnvironnement.Traduit("inch");
			}
			// The three dimension strings are printed as stored, followed by the unit, at fixed
			// points beside the extension lines drawn below.
			grfx.DrawString(this.m_Width + " " + unite, font, solidBrush, new PointF(116f, 160f), stringFormat);
			grfx.DrawString(this.m_Height + " " + unite, font, solidBrush, new PointF(46f, 114f), stringFormat);
			grfx.DrawString(this.m_Depth + " " + unite, font, solidBrush, new PointF(211f, 114f), stringFormat);
			Pen pen = new Pen(Color.Black, 0.2f);
			// The front face is a 70 by 50 rectangle. The top and right faces are offset by (40,
			// -50) to give the isometric depth; for example, corner (150,80) maps to (190,30).
			Point[] faceAvant = new Point[]
			{
				new Point(80, 80),
				new Point(150, 80),
				new Point(150, 130),
				new Point(80, 130)
			};
			Point[] faceDessus = new Point[]
			{
				new Point(80, 80),
				new Point(150, 80),
				new Point(190, 30),
				new Point(120, 30)
			};
			Point[] faceDroite = new Point[]
			{
				new Point(150, 80),
				new Point(150, 130),
				new Point(190, 80),
				new Point(190, 30)
			};
			// All faces are filled before any outline is drawn, so no fill covers an already drawn
			// edge.
			grfx.FillPolygon(new SolidBrush(Color.White), faceAvant);
			grfx.FillPolygon(new SolidBrush(Color.LightGray), faceDessus);
			grfx.FillPolygon(new SolidBrush(Color.Gray), faceDroite);
			grfx.DrawPolygon(pen, faceDessus);
			grfx.DrawPolygon(pen, faceDroite);
			grfx.DrawPolygon(pen, faceAvant);
			SolidBrush brush = new SolidBrush(Color.Black);
			Font fontFaces = new Font("Arial", 11f, FontStyle.Bold, grfx.PageUnit);
			grfx.DrawString(AScEnvironnement.Traduit("Manifold Top"), fontFaces, brush, 115f, 110f, stringFormat);
			grfx.DrawString(AScEnvironnement.Traduit("Manifold Back"), fontFaces, brush, 135f, 60f, stringFormat);
			grfx.DrawString(AScEnvironnement.Traduit("Manifold Right"), fontFaces, brush, 170f, 90f, stringFormat);
			// Extension lines are 60 px long and start 5 px from the box. For example, the first
			// runs from x 75 to x 15 at y 80, and the last two drop from y 135 to y 165 under the
			// bottom corners for the width.
			grfx.DrawLine(pen, new Point(faceAvant[0].X - 5, faceAvant[0].Y), new Point(faceAvant[0].X - 65, faceAvant[0].Y));
			grfx.DrawLine(pen, new Point(faceAvant[3].X - 5, faceAvant[3].Y), new Point(faceAvant[3].X - 65, faceAvant[3].Y));
			grfx.DrawLine(pen, new Point(faceDroite[2].X + 5, faceDroite[2].Y), new Point(faceDroite[2].X + 65, faceDroite[2].Y));
			grfx.DrawLine(pen, new Point(faceAvant[2].X + 5, faceAvant[2].Y), new Point(faceAvant[2].X + 65, faceAvant[2].Y));
			grfx.DrawLine(pen, new Point(faceAvant[3].X, faceAvant[3].Y + 5), new Point(faceAvant[3].X, faceAvant[3].Y + 35));
			grfx.DrawLine(pen, new Point(faceAvant[2].X, faceAvant[2].Y + 5), new Point(faceAvant[2].X, faceAvant[2].Y + 35));
			// StartCap is set only now, so the extension lines above stay plain and each of the
			// following arrows gets its head at its first point.
			pen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
			// Each arrow starts on an extension line and points at it. The height arrows sit at x
			// 45 with heads at y 80 and y 130; the width arrows sit at y 153 with heads at x 80
			// and x 150.
			grfx.DrawLine(pen, new Point(faceAvant[0].X - 35, faceAvant[0].Y), new Point(faceAvant[0].X - 35, faceAvant[0].Y + 10));
			grfx.DrawLine(pen, new Point(faceAvant[3].X - 35, faceAvant[3].Y), new Point(faceAvant[3].X - 35, faceAvant[3].Y - 10));
			grfx.DrawLine(pen, new Point(faceAvant[3].X, faceAvant[3].Y + 23), new Point(faceAvant[3].X + 10, faceAvant[3].Y + 23));
			grfx.DrawLine(pen, new Point(faceAvant[2].X, faceAvant[2].Y + 23), new Point(faceAvant[2].X - 10, faceAvant[2].Y + 23));
			grfx.DrawLine(pen, new Point(faceAvant[2].X + 40, faceAvant[2].Y), new Point(faceAvant[2].X + 48, faceAvant[2].Y - 10));
			grfx.DrawLine(pen, new Point(faceDroite[2].X + 40, faceDroite[2].Y), new Point(faceDroite[2].X + 32, faceDroite[2].Y + 10));
		}

		protected override void DessinerVuesOrthogonales(Graphics grfx, bool selectionVisible)
		{
			// Each value is unboxed as double and then narrowed. A property holding any other
			// boxed type throws InvalidCastException here.
			float largeur = (float)(double)this.m_propLargeurManifold.ValeurPropriete;
			float hauteur = (float)(double)this.m_propHauteurManifold.ValeurPropriete;
			float profondeur = (float)(double)this.m_propProfondeurManifold.ValeurPropriete;
			// Sheet size in mm: the left view, the column of width and the right view side by side
			// (depth+width+depth and two 10 mm gaps); height stacks top, front, bottom and
			// back. Example: width 100, height 40, depth 30 gives 180 by 170.
			float largeurFeuille = 2f * profondeur + largeur + 20f;
			float hauteurFeuille = 2f * hauteur + 2f * profondeur + 30f;
			// The sheet size is stored on the base before drawing, so it always matches the
			// current property values.
			base.DimensionFeuilleMm = new SizeF(largeurFeuille, hauteurFeuille);
			SolidBrush brush = new SolidBrush(Color.White);
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Far;
			// Label size follows the zoom factor, so text keeps its proportion to the
			// millimetre-sized views.
			Font font = new Font("Arial", 5f * base.FacteurDeZoom, grfx.PageUnit);
			SolidBrush brushLabels = (!selectionVisible) ? new SolidBrush(Color.Gray) : new SolidBrush(Color.Yellow);
			float demiLargeurVue = largeur / 2f;
			// The central column starts after the left view and a 10 mm gap. With depth 30, it
			// begins 40 mm right of the sheet origin.
			float xVue = base.PositionFeuilleMm.X + profondeur + 10f;
			float yVue = base.PositionFeuilleMm.Y;
			// The six view rectangles are kept in fields; the outline pass below redraws from
			// them.
			this.m_rectTop = new RectangleF(new PointF(xVue, yVue), new SizeF(largeur, profondeur));
			grfx.FillRectangle(brush, this.m_rectTop);
			grfx.DrawString(AScEnvironnement.Traduit("Vue TOP"), font, brushLabels, xVue + demiLargeurVue, yVue, stringFormat);
			xVue = base.PositionFeuilleMm.X + profondeur + 10f;
			// Views stack with 10 mm gaps. With height 40 and depth 30, the top view is at y 0,
			// front at 40, bottom at 110 and back at 180.
			yVue = base.PositionFeuilleMm.Y + profondeur + 10f;
			this.m_rectFront = new RectangleF(new PointF(xVue, yVue), new SizeF(largeur, hauteur));
			grfx.FillRectangle(brush, this.m_rectFront);
			grfx.DrawString(AScEnvironnement.Traduit("Vue FRONT"), font, brushLabels, xVue + demiLargeurVue, yVue, stringFormat);
			xVue = base.PositionFeuilleMm.X + profondeur + 10f;
			yVue = base.PositionFeuilleMm.Y + profondeur + hauteur + 20f;
			this.m_rectBottom = new RectangleF(new PointF(xVue, yVue), new SizeF(largeur, profondeur));
			grfx.FillRectangle(brush, this.m_rectBottom);
			grfx.DrawString(AScEnvironnement.Traduit("Vue BOTTOM"), font, brushLabels, xVue + demiLargeurVue, yVue, stringFormat);
			xVue = base.PositionFeuilleMm.X + profondeur + 10f;
			yVue = base.PositionFeuilleMm.Y + 2f * profondeur + hauteur + 30f;
			this.m_rectBack = new RectangleF(new PointF(xVue, yVue), new SizeF(largeur, hauteur));
			grfx.FillRectangle(brush, this.m_rectBack);
			grfx.DrawString(AScEnvironnement.Traduit("Vue BACK"), font, brushLabels, xVue + demiLargeurVue, yVue, stringFormat);
			// The left and right views are depth wide, so their labels are centred on half the
			// depth instead of half the width.
			demiLargeurVue = profondeur / 2f;
			xVue = base.PositionFeuilleMm.X;
			yVue = base.PositionFeuilleMm.Y + profondeur + 10f;
			this.m_rectLeft = new RectangleF(new PointF(xVue, yVue), new SizeF(profondeur, hauteur));
			grfx.FillRectangle(brush, this.m_rectLeft);
			grfx.DrawString(AScEnvironnement.Traduit("Vue LEFT"), font, brushLabels, xVue + demiLargeurVue, yVue, stringFormat);
			// The right view follows the left view, the central column and two gaps. With width
			// 100 and depth 30, it starts at x 150 and ends at 180, the sheet width.
			xVue = base.PositionFeuilleMm.X + profondeur + largeur + 20f;
			yVue = base.PositionFeuilleMm.Y + profondeur + 10f;
			this.m_rectRight = new RectangleF(new PointF(xVue, yVue), new SizeF(profondeur, hauteur));
			grfx.FillRectangle(brush, this.m_rectRight);
			grfx.DrawString(AScEnvironnement.Traduit("Vue RIGHT"), font, brushLabels, xVue + demiLargeurVue, yVue, stringFormat);
			// Outlines and the isometric sketch are drawn only when selectionVisible is false;
			// otherwise only the white fills and yellow labels appear.
			if (!selectionVisible)
			{
				Pen pen = new Pen(Color.Black, 0.1f);
				grfx.DrawRectangle(pen, this.m_rectTop.Location.X, this.m_rectTop.Location.Y, this.m_rectTop.Size.Width, this.m_rectTop.Size.Height);
				grfx.DrawRectangle(pen, this.m_rectFront.Location.X, this.m_rectFront.Location.Y, this.m_rectFront.Size.Width, this.m_rectFront.Size.Height);
				grfx.DrawRectangle(pen, this.m_rectBottom.Location.X, this.m_rectBottom.Location.Y, this.m_rectBottom.Size.Width, this.m_rectBottom.Size.Height);
				grfx.DrawRectangle(pen, this.m_rectBack.Location.X, this.m_rectBack.Location.Y, this.m_rectBack.Size.Width, this.m_rectBack.Size.Height);
				grfx.DrawRectangle(pen, this.m_rectLeft.Location.X, this.m_rectLeft.Location.Y, this.m_rectLeft.Size.Width, this.m_rectLeft.Size.Height);
				grfx.DrawRectangle(pen, this.m_rectRight.Location.X, this.m_rectRight.Location.Y, this.m_rectRight.Size.Width, this.m_rectRight.Size.Height);
				// The unit and scale are saved, switched to pixels at 0.75 so the fixed pixel
				// coordinates of DessinerDimensions fit the sheet, then restored so later drawing
				// keeps the millimetre mapping.
				GraphicsUnit pageUnit = grfx.PageUnit;
				float pageScale = grfx.PageScale;
				grfx.PageUnit = GraphicsUnit.Pixel;
				grfx.PageScale = 0.75f;
				this.DessinerDimensions(grfx, true);
				grfx.PageUnit = pageUnit;
				grfx.PageScale = pageScale;
			}
		}

		/// <summary>
		/// The base deserialisation runs first, because the child list counted and walked below is
		/// read only after it.
		/// </summary>
		public override void DeSerializeNoeud(IFormatter formatter, Stream openStream)
		{
			base.DeSerializeNoeud(formatter, openStream);
			base.BarreProgression.Maximum = base.ListeNoeudFils.Count;
			base.BarreProgression.ValeurProgression = 0;
			base.BarreProgression.Afficher(true, "Manifold");
			foreach (ASiNoeud asiNoeud in this.ListeNoeudFils)
			{
				// Only components are considered. Those of type 33, manifold-only ones, and those
				// with Idt 6000000 or Idf 12 keep no symbol image; the rest load theirs from
				// composants.dll in the application folder.
				if (asiNoeud.TypeDeNoeud == 3 && !((ASiComposant)asiNoeud).IsOfType(33))
				{
					ASiComposant asiComposant = (ASiComposant)asiNoeud;
					if (!asiComposant.IsManifoldOnly && asiComposant.Idt != 6000000 && asiComposant.Idf != 12)
					{
						asiComposant.LoadImageSymbole(AScEnvironnement.CheminApplication + "\\composants.dll");
					}
				}
				if (base.BarreProgression != null)
				{
					// The progress bar advances once per child, whether or not an image was
					// loaded, so it ends at its maximum.
					base.BarreProgression.ValeurProgression++;
				}
			}
			// The component list is refreshed only after every child has been processed.
			this.MAJListeComposants();
		}

		protected override void panel_Dimensions_Click(object sender, EventArgs e)
		{
			// The dialog edits the three BOM properties. Only on OK are the display strings
			// rebuilt from their rounded values with units, the parent project marked modified and
			// the panel invalidated for repainting.
			HFcDlgDimensionsManifold hFcDlgDimensionsManifold = new HFcDlgDimensionsManifold(this, ref this.m_propLargeurManifoldBOM, ref this.m_propHauteurManifoldBOM, ref this.m_propProfondeurManifoldBOM);
			if (hFcDlgDimensionsManifold.ShowDialog() == DialogResult.OK)
			{
				this.m_Width = this.m_propLargeurManifoldBOM.ValeurProprieteAvecUniteArrondie.ToString();
				this.m_Height = this.m_propHauteurManifoldBOM.ValeurProprieteAvecUniteArrondie.ToString();
				this.m_Depth = this.m_propProfondeurManifoldBOM.ValeurProprieteAvecUniteArrondie.ToString();
				((ASiProjet)this.NoeudParent).IsModified = true;
				this.panel_Dimensions.Invalidate();
			}
			hFcDlgDimensionsManifold.Dispose();
		}

		/// <summary>
		/// Accepts exactly one pairing: reference type 2 with component type 3.
		/// </summary>
		protected override bool bVerifierComposantDeBonType(int typeReference, int type)
		{
			bool result;
			if (typeReference == 2 && type == 3)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Joins the "Cavité" values of components on face a_Face with " / " and counts them.
		/// Components must have an "Idt" property, and Idt 6000000 is excluded. For example,
		/// cavities A and B give "A / B" with a count of 2; when none match, the result is empty
		/// with a count of 0.
		/// </summary>
		public override string GetListeLabelsComposantsAvecCaviteSurManifold(string a_Face, out int a_nombreTrouve)
		{
			string text = string.Empty;
			a_nombreTrouve = 0;
			foreach (ASiNoeud asiNoeud in this.ListeNoeudFils)
			{
				if (asiNoeud.TypeDeNoeud == 3 && !((ASiComposant)asiNoeud).IsOfType(33) && ((ASiComposant)asiNoeud).Idf != 12)
				{
					ASiPropriete propriete = ((ASiComposant)asiNoeud).GetPropriete("Idt");
					if (propriete != null && ((ASiComposant)asiNoeud).Idt != 6000000)
					{
						string faceComposant = base.GetFaceComposant((ASiComposant)asiNoeud);
						if (faceComposant.CompareTo(a_Face) == 0)
						{
							ASiPropriete proprieteCavite = ((ASiComposant)asiNoeud).GetPropriete("Cavité");
							if (proprieteCavite != null)
							{
								a_nombreTrouve++;
								// The first value goes in without a separator; each later one is
								// prefixed with " / ".
								if (text == string.Empty)
								{
									text = proprieteCavite.ValeurPropriete.ToString();
								}
								else
								{
									text = text + " / " + proprieteCavite.ValeurPropriete.ToString();
								}
							}
						}
					}
				}
			}
			return text;
		}

		/// <summary>
		/// Mirrors the cavity list, but keeps only components whose Idt is 6000000 and joins their
		/// "Label" values.
		/// </summary>
		public override string GetListeLabelsPortsSurManifold(string a_Face, out int a_nombreTrouve)
		{
			string text = string.Empty;
			a_nombreTrouve = 0;
			foreach (ASiNoeud asiNoeud in this.ListeNoeudFils)
			{
				if (asiNoeud.TypeDeNoeud == 3 && !((ASiComposant)asiNoeud).IsOfType(33) && ((ASiComposant)asiNoeud).Idf != 12 && ((ASiComposant)asiNoeud).Idt == 6000000)
				{
					string faceComposant = base.GetFaceComposant((ASiComposant)asiNoeud);
					if (faceComposant.CompareTo(a_Face) == 0)
					{
						ASiPropriete propriete = ((ASiComposant)asiNoeud).GetPropriete("Label");
						if (propriete != null)
						{
							a_nombreTrouve++;
							if (text == string.Empty)
							{
								text = propriete.ValeurPropriete.ToString();
							}
							else
							{
								text = text + " / " + propriete.ValeurPropriete.ToString();
							}
						}
					}
				}
			}
			return text;
		}

		/// <summary>
		/// Codes 1020 to 1023 answer a boxed bool telling whether any object of kind 3 is selected.
		/// Every other code is passed to the base class.
		/// </summary>
		public override object GetParam(int type)
		{
			object result;
			switch (type)
			{
			case 1020:
			case 1021:
			case 1022:
			case 1023:
			{
				ArrayList listeObjetSelectionne = base.GetListeObjetSelectionne(3);
				if (listeObjetSelectionne.Count > 0)
				{
					result = true;
				}
				else
				{
					result = false;
				}
				break;
			}
			default:
				result = base.GetParam(type);
				break;
			}
			return result;
		}
	}
}
