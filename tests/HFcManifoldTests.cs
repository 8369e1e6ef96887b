/*
 * Checks HFcManifold: its icon, the dimension legend, the layout of the six orthogonal views,
 * deserializing children with symbol loading and progress, the dimension dialog opened from the
 * legend in metric and imperial units, the component type check, and the per-face label lists.
 * Most manifolds come from Hote.NouveauManifold(width, height, depth). Bare ones come from
 * GetObject(11, 0) without a schema. The dialog tests fill in and close a modal dialog from a
 * WinForms timer. The imperial test changes the static DefaultMeasureSystem and restores it
 * afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using ASInterfaces;
using Xunit;

namespace HFDiagram.Tests
{
	public class HFcManifoldTests
	{
		[Fact]
		public void InitialiserSchema_PrendLIconeDuManifold()
		{
			HFcManifold manifold = (HFcManifold)new HFcDiagram().GetObject( 11, 0 );
			Icon avant = manifold.Icon;

			manifold.InitialiserSchema();

			// InitialiserSchema must replace the form icon with a new one 16 pixels wide.
			Assert.NotSame( avant, manifold.Icon );
			Assert.Equal( 16, manifold.Icon.Width );
		}

		[Fact]
		public void DessinerDimensions_BlocIsometriqueEtCouleursEcranOuImpression()
		{
			HFcManifold manifold = Hote.NouveauManifold( 100, 40, 30 );
			foreach ( bool impression in new bool[] { false, true } )
			{
				using ( Bitmap image = new Bitmap( 270, 200 ) )
				{
					using ( Graphics grfx = Graphics.FromImage( image ) )
					{
						grfx.Clear( Color.DimGray );
						// Pixel units match what panel_Dimensions_Paint sets before calling
						// DessinerDimensions.
						grfx.PageUnit = GraphicsUnit.Pixel;
						Hote.Appeler( manifold, "DessinerDimensions", grfx, impression );
					}
					Assert.NotEqual( 0, Hote.Compter( image, Color.LightGray ) );
					// Light grey appears both on screen and in print. Yellow appears only on
					// screen, so for print the yellow count must be zero.
					Assert.Equal( impression, Hote.Compter( image, Color.Yellow ) == 0 );
				}
			}
		}

		private static int DessinerVues( HFcManifold manifold, bool selectionVisible )
		{
			using ( Bitmap image = new Bitmap( 1300, 700 ) )
			{
				using ( Graphics grfx = Graphics.FromImage( image ) )
				{
					// Millimetres at scale 1 match panel_Dessin_Paint. The checks after drawing
					// require the view drawing to leave unit and scale as it found them.
					grfx.PageUnit = GraphicsUnit.Millimeter;
					grfx.PageScale = 1f;
					Hote.Appeler( manifold, "DessinerVuesOrthogonales", grfx, selectionVisible );
					Assert.Equal( GraphicsUnit.Millimeter, grfx.PageUnit );
					Assert.Equal( 1f, grfx.PageScale );
				}
				return Hote.Compter( image, Color.LightGray );
			}
		}

		[Fact]
		public void DessinerVuesOrthogonales_FeuilleVuesEtLegende()
		{
			HFcManifold manifold = Hote.NouveauManifold( 100, 40, 30 );

			Assert.NotEqual( 0, DessinerVues( manifold, false ) );

			// For 100×40×30 the sheet width is depth + 10 + width + 10 + depth = 30+10+100+10+30 =
			// 180. The height is the top, front, bottom and back views with 10 mm gaps:
			// 30+10+40+10+30+10+40 = 170.
			Assert.Equal( new SizeF( 180f, 170f ), manifold.DimensionFeuilleMm );
			float x = manifold.PositionFeuilleMm.X;
			float y = manifold.PositionFeuilleMm.Y;
			Assert.Equal( new RectangleF( x + 40f, y, 100f, 30f ), Hote.Champ( manifold, "m_rectTop" ) );
			Assert.Equal( new RectangleF( x + 40f, y + 40f, 100f, 40f ), Hote.Champ( manifold, "m_rectFront" ) );
			Assert.Equal( new RectangleF( x + 40f, y + 90f, 100f, 30f ), Hote.Champ( manifold, "m_rectBottom" ) );
			Assert.Equal( new RectangleF( x + 40f, y + 130f, 100f, 40f ), Hote.Champ( manifold, "m_rectBack" ) );
			Assert.Equal( new RectangleF( x, y + 40f, 30f, 40f ), Hote.Champ( manifold, "m_rectLeft" ) );
			Assert.Equal( new RectangleF( x + 150f, y + 40f, 30f, 40f ), Hote.Champ( manifold, "m_rectRight" ) );

			// With the selection visible, no light grey pixels may be drawn.
			Assert.Equal( 0, DessinerVues( manifold, true ) );

			// plus profond que large : la vue de droite finit au bord de la feuille
			HFcManifold profond = Hote.NouveauManifold( 20, 40, 100 );
			DessinerVues( profond, false );
			// For 20 wide by 100 deep, the right view is what sets the sheet width, so its right
			// edge must equal the sheet's right edge.
			Assert.Equal( profond.PositionFeuilleMm.X + profond.DimensionFeuilleMm.Width, ( (RectangleF)Hote.Champ( profond, "m_rectRight" ) ).Right );
		}

		private static AScComposant Composant( string face, int idt )
		{
			AScComposant composant = new AScComposant();
			Hote.Ajouter( composant, "Face", face );
			Hote.Ajouter( composant, "Idt", idt );
			return composant;
		}

		[Fact]
		public void DeSerializeNoeud_ChargeLesSymbolesDesComposantsQuiEnOnt()
		{
			HFcManifold manifold = Hote.NouveauManifold( 100, 40, 30 );
			ArrayList fils = new ArrayList();
			// Of the six children, only this plain component must get its symbol loaded from
			// CheminApplication + "\\composants.dll". The manifold-only one, Idt 6000000, Idf 12
			// and type 33 must not.
			fils.Add( Composant( "Top", 100 ) );
			AScComposant seulementManifold = Composant( "Top", 100 );
			seulementManifold.IsManifoldOnly = true;
			fils.Add( seulementManifold );
			fils.Add( Composant( "Top", 6000000 ) );
			AScComposant idf12 = Composant( "Top", 100 );
			idf12.Idf = 12;
			fils.Add( idf12 );
			AScComposant type33 = Composant( "Top", 100 );
			type33.TypeComposant = 33;
			fils.Add( type33 );
			fils.Add( new AScNoeud( 5 ) );
			MemoryStream flux = new MemoryStream();
			new BinaryFormatter().Serialize( flux, fils );
			flux.Position = 0;

			manifold.DeSerializeNoeud( new BinaryFormatter(), flux );

			Assert.Equal( AScEnvironnement.CheminApplication + "\\composants.dll", ( (AScComposant)manifold.ListeNoeudFils[ 0 ] ).CheminImageSymbole );
			for ( int i = 1; i < 5; i++ )
			{
				Assert.Null( ( (AScComposant)manifold.ListeNoeudFils[ i ] ).CheminImageSymbole );
			}
			// The progress bar counts all six children, including the type-5 node. The list box
			// holds only the five type-3 nodes.
			Assert.Equal( 6, manifold.BarreProgression.Maximum );
			Assert.Equal( 6, manifold.BarreProgression.ValeurProgression );
			Assert.Equal( 5, ( (ListBox)manifold.Controls[ "listBox_Composants" ] ).Items.Count );
		}

		/// <summary>
		/// Clic de l'utilisateur sur la légende ; le dialogue ouvert est lu puis répondu par la réponse donnée
		/// </summary>
		private static Hashtable CliquerSurLaLegende( HFcManifold manifold, string hauteur, string largeur, string profondeur, string bouton )
		{
			// The click is expected to block in a modal dialog. The 50 ms timer ticks run in that
			// dialog's message loop, find it in OpenForms, record the fields shown, type the new
			// values and press the given button. The timer stops first so that a later tick cannot
			// fill the dialog again.
			Hashtable affiche = new Hashtable();
			Timer minuterie = new Timer();
			minuterie.Interval = 50;
			minuterie.Tick += delegate
			{
				foreach ( Form dialogue in Application.OpenForms )
				{
					if ( dialogue is HFcDlgDimensionsManifold )
					{
						minuterie.Stop();
						foreach ( string nom in new string[] { "m_editHauteur", "m_editLargeur", "m_editProfondeur", "label4" } )
						{
							affiche[ nom ] = dialogue.Controls[ nom ].Text;
						}
						dialogue.Controls[ "m_editHauteur" ].Text = hauteur;
						dialogue.Controls[ "m_editLargeur" ].Text = largeur;
						dialogue.Controls[ "m_editProfondeur" ].Text = profondeur;
						( (Button)dialogue.Controls[ bouton ] ).PerformClick();
						return;
					}
				}
			};
			minuterie.Start();
			// OnClick raises Click, which AScManifold wired to panel_Dimensions_Click.
			Hote.Appeler( manifold.Controls[ "panel_Dimensions" ], "OnClick", EventArgs.Empty );
			minuterie.Dispose();
			return affiche;
		}

		[Fact]
		public void ClicSurLaLegende_ChaqueCaseVaDansSaDimension()
		{
			HFcManifold manifold = Hote.NouveauManifold( 100, 40, 30 );
			AScProjet projet = (AScProjet)manifold.NoeudParent;

			// The dialog shows the BOM sizes 40, 100 and 30 in mm. Each entered value must reach
			// its own BOM property, update the legend strings and mark the project modified.
			Hashtable affiche = CliquerSurLaLegende( manifold, "50", "120", "25", "m_butOk" );

			Assert.Equal( "40", affiche[ "m_editHauteur" ] );
			Assert.Equal( "100", affiche[ "m_editLargeur" ] );
			Assert.Equal( "30", affiche[ "m_editProfondeur" ] );
			Assert.Equal( "mm", affiche[ "label4" ] );
			Assert.Equal( 120.0, manifold.GetPropriete( "BOM width" ).ValeurPropriete );
			Assert.Equal( 50.0, manifold.GetPropriete( "BOM height" ).ValeurPropriete );
			Assert.Equal( 25.0, manifold.GetPropriete( "BOM depth" ).ValeurPropriete );
			Assert.Equal( "120", Hote.Champ( manifold, "m_Width" ) );
			Assert.Equal( "50", Hote.Champ( manifold, "m_Height" ) );
			Assert.Equal( "25", Hote.Champ( manifold, "m_Depth" ) );
			Assert.True( projet.IsModified );

			projet.IsModified = false;
			// Cancel must leave the properties, the legend and IsModified unchanged.
			CliquerSurLaLegende( manifold, "1", "2", "3", "m_butCancel" );

			Assert.Equal( 120.0, manifold.GetPropriete( "BOM width" ).ValeurPropriete );
			Assert.Equal( "120", Hote.Champ( manifold, "m_Width" ) );
			Assert.False( projet.IsModified );
		}

		[Fact]
		public void ClicSurLaLegende_HorsSystemeMetriqueLesCasesSontEnPouces()
		{
			// 127, 50.8 and 25.4 mm are exactly 5, 2 and 1 inches. The system is switched after
			// the schema was set up in mm, so the dialog itself must show inches. Entries 2.5 in
			// and 4 in become 63.5 mm and 101.6 mm, which are compared to 6 decimal places because
			// of floating-point rounding.
			HFcManifold manifold = Hote.NouveauManifold( 127, 50.8, 25.4 );
			AScEnvironnement.DefaultMeasureSystem = "imperial";
			try
			{
				Hashtable affiche = CliquerSurLaLegende( manifold, "2.5", "4", "1", "m_butOk" );

				Assert.Equal( "2", affiche[ "m_editHauteur" ] );
				Assert.Equal( "5", affiche[ "m_editLargeur" ] );
				Assert.Equal( "1", affiche[ "m_editProfondeur" ] );
				Assert.Equal( "in", affiche[ "label4" ] );
				Assert.Equal( 63.5, (double)manifold.GetPropriete( "BOM height" ).ValeurPropriete, 6 );
				Assert.Equal( 101.6, (double)manifold.GetPropriete( "BOM width" ).ValeurPropriete, 6 );
				Assert.Equal( "2.5", Hote.Champ( manifold, "m_Height" ) );
			}
			finally
			{
				AScEnvironnement.DefaultMeasureSystem = "metric";
			}
		}

		[Fact]
		public void bVerifierComposantDeBonType_UneReferenceDeType2NAccepteQueLeType3()
		{
			HFcManifold manifold = (HFcManifold)new HFcDiagram().GetObject( 11, 0 );

			// A reference of type 2 accepts only type 3, and a reference of type 1 rejects type 3.
			Assert.Equal( true, Hote.Appeler( manifold, "bVerifierComposantDeBonType", 2, 3 ) );
			Assert.Equal( false, Hote.Appeler( manifold, "bVerifierComposantDeBonType", 2, 4 ) );
			Assert.Equal( false, Hote.Appeler( manifold, "bVerifierComposantDeBonType", 1, 3 ) );
		}

		/// <summary>
		/// Un manifold avec, sur la face "Top", des cavités C1 et C2, des ports P1 et P2, et ce qui ne doit pas y être listé
		/// </summary>
		private static HFcManifold ManifoldAvecComposants()
		{
			HFcManifold manifold = (HFcManifold)new HFcDiagram().GetObject( 11, 0 );
			// Only C1/C2 (Idt 100) and P1/P2 (Idt 6000000) on face "Top" should be listed. "TOP"
			// shows the face match is case-sensitive. The others exclude a different face, Idf 12,
			// type 33 and a missing Idt (read as 0).
			AScComposant[] composants = new AScComposant[]
			{
				Composant( "Top", 100 ), Composant( "Top", 100 ), Composant( "Top", 6000000 ), Composant( "Top", 6000000 ),
				Composant( "TOP", 100 ), Composant( "Front", 6000000 ), Composant( "Top", 100 ), Composant( "Top", 6000000 ),
				Composant( "Top", 100 ), Composant( "Top", 6000000 ), new AScComposant()
			};
			string[] valeurs = { "C1", "C2", "P1", "P2", "casse", "face", "idf12", "idf12", "type33", "type33", "sansIdt" };
			for ( int i = 0; i < composants.Length; i++ )
			{
				Hote.Ajouter( composants[ i ], "Cavité", valeurs[ i ] );
				Hote.Ajouter( composants[ i ], "Label", valeurs[ i ] );
				manifold.ListeNoeudFils.Add( composants[ i ] );
			}
			composants[ 6 ].Idf = 12;
			composants[ 7 ].Idf = 12;
			composants[ 8 ].TypeComposant = 33;
			composants[ 9 ].TypeComposant = 33;
			Hote.Ajouter( composants[ 10 ], "Face", "Top" );
			// This component has a face and an Idt but no "Cavité" or "Label", and it must not be
			// listed.
			manifold.ListeNoeudFils.Add( Composant( "Top", 100 ) );
			manifold.ListeNoeudFils.Add( new AScNoeud( 5 ) );
			return manifold;
		}

		[Fact]
		public void GetListeLabelsComposantsAvecCaviteSurManifold_CavitesDeLaFace()
		{
			int nombre;

			// Matching labels are joined with " / ", and the count comes back through the out
			// parameter.
			Assert.Equal( "C1 / C2", ManifoldAvecComposants().GetListeLabelsComposantsAvecCaviteSurManifold( "Top", out nombre ) );
			Assert.Equal( 2, nombre );
		}

		[Fact]
		public void GetListeLabelsPortsSurManifold_PortsDeLaFace()
		{
			int nombre;

			Assert.Equal( "P1 / P2", ManifoldAvecComposants().GetListeLabelsPortsSurManifold( "Top", out nombre ) );
			Assert.Equal( 2, nombre );
		}
	}
}
