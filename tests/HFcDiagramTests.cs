/*
 * Checks HFcDiagram through its public members and, via the Hote helpers, its protected overrides:
 * which object each GetObject code returns, the white sheet, selection-driven command flags,
 * component labels, the upgrade of old connections, and the title block read from the main page
 * and the project. The assembly attribute turns off parallel runs because tests here and in
 * HFcManifoldTests change static host settings such as AScEnvironnement.PagePrincipale and
 * DefaultMeasureSystem. Each test resets what it changed in a finally block, so the next test
 * starts from the defaults.
 */
using System.Drawing;
using ASDiagram;
using ASInterfaces;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace HFDiagram.Tests
{
	public class HFcDiagramTests
	{
		[Fact]
		public void GetObject_DonneLeDiagrammeUnNouveauManifoldOuRien()
		{
			HFcDiagram diagramme = new HFcDiagram();

			// Code 10 gives back the diagram itself. Code 11 builds a new HFcManifold on every
			// call, which the NotSame check shows. Code 12 is unknown and gives null.
			Assert.Same( diagramme, diagramme.GetObject( 10, 0 ) );
			object manifold = diagramme.GetObject( 11, 0 );
			Assert.IsType<HFcManifold>( manifold );
			Assert.NotSame( manifold, diagramme.GetObject( 11, 0 ) );
			Assert.Null( diagramme.GetObject( 12, 0 ) );
		}

		[Fact]
		public void Fenetre_PanneauDeDessinSurFondBlancEtFeuilleDessineeParLaBase()
		{
			HFcDiagram diagramme = new HFcDiagram();

			Assert.IsType<AScPanelGraphique>( diagramme.Controls[ "panel_Dessin" ] );
			Assert.Equal( Color.White, diagramme.BackColor );
			using ( Bitmap image = new Bitmap( 10, 10 ) )
			{
				using ( Graphics grfx = Graphics.FromImage( image ) )
				{
					// The bitmap is painted red first, so a white pixel afterwards proves that
					// DessinerContenuFeuille cleared it with BackColor, as the base AScDiagram
					// does.
					grfx.Clear( Color.Red );
					diagramme.DessinerContenuFeuille( grfx, false );
				}
				Assert.Equal( Color.White.ToArgb(), image.GetPixel( 5, 5 ).ToArgb() );
			}
		}

		[Fact]
		public void GetParam_CommandesDeSelectionVraiesSeulementAvecUnObjetDeType3Selectionne()
		{
			// The same rule is checked on a plain diagram and on a 100×40×30 manifold, so both
			// answer codes 1020 to 1023 the same way.
			foreach ( AScDiagram diagramme in new AScDiagram[] { new HFcDiagram(), Hote.NouveauManifold( 100, 40, 30 ) } )
			{
				AScComposant composant = new AScComposant();
				diagramme.ListeNoeudFils.Add( composant );
				// This node is selected but has type 4, so it must not turn the flags on. Only a
				// selected type-3 node, such as an AScComposant, does that.
				diagramme.ListeNoeudFils.Add( new AScNoeud( 4 ) { Selectionne = true } );
				for ( int code = 1020; code <= 1023; code++ )
				{
					// GetParam returns a boxed bool, so the test compares it with the object
					// false.
					Assert.Equal( false, diagramme.GetParam( code ) );
				}

				composant.Selectionne = true;
				for ( int code = 1020; code <= 1023; code++ )
				{
					Assert.Equal( true, diagramme.GetParam( code ) );
				}

				// Code 1024 is not one of the selection codes, so it must round-trip through
				// SetParam like any other stored parameter.
				diagramme.SetParam( 1024, "base" );
				Assert.Equal( "base", diagramme.GetParam( 1024 ) );
			}
		}

		[Fact]
		public void GetComponentLabel_Type6000000GardeLaSuiteDeSonAncienLabel()
		{
			HFcDiagram diagramme = new HFcDiagram();
			AScComposant port = new AScComposant();
			// AScComposant.Idt reads this "Idt" property, so 6000000 is the value the label rule
			// tests.
			Hote.Ajouter( port, "Idt", 6000000 );
			AScComposant autre = new AScComposant();
			Hote.Ajouter( autre, "Idt", 100 );

			// With Idt 6000000, the new id "V2" replaces the old id "V1" and the rest of the old
			// label is kept, giving "V2 - Relief - A". An old label with nothing after the id
			// gives just "V2". Any other Idt ignores the old label.
			Assert.Equal( "V2 - Relief - A", Hote.Appeler( diagramme, "GetComponentLabel", port, "V2", "V1 - Relief - A" ) );
			Assert.Equal( "V2", Hote.Appeler( diagramme, "GetComponentLabel", port, "V2", "V1" ) );
			Assert.Equal( "V2", Hote.Appeler( diagramme, "GetComponentLabel", autre, "V2", "V1 - Relief" ) );
		}

		private static AScConnexion MettreAJour( AScConnexion connexion )
		{
			Hote.Appeler( new HFcDiagram(), "MAJFromVersion", connexion );
			return connexion;
		}

		/// <summary>
		/// An old connection carries only a string "Line type". Everything else is added afterwards
		/// or left missing on purpose.
		/// </summary>
		private static AScConnexion AncienneConnexion( object lineType )
		{
			AScConnexion connexion = new AScConnexion( 4 );
			Hote.Ajouter( connexion, "Line type", lineType );
			return connexion;
		}

		[Fact]
		public void MAJFromVersion_ReconstruitUneAncienneConnexionEtConvertitSonTypeDeLigne()
		{
			AScConnexion ancienne = AncienneConnexion( "0" );
			Hote.Ajouter( ancienne, "Diameter value", "8" );
			Hote.Ajouter( ancienne, "Color", Color.Blue );
			Hote.Ajouter( ancienne, "Thickness", "2" );
			// The string values "8" and "2" must come back as ints, because Assert.Equal compares
			// boxed ints. The colour is kept, a "Diameter" property appears, line type "0" becomes
			// connector type 11, and "Display line" is false.
			MettreAJour( ancienne );
			Assert.NotNull( ancienne.GetPropriete( "Diameter" ) );
			Assert.Equal( 8, ancienne.GetPropriete( "Diameter value" ).ValeurPropriete );
			Assert.Equal( Color.Blue, ancienne.GetPropriete( "Color" ).ValeurPropriete );
			Assert.Equal( 2, ancienne.GetPropriete( "Thickness" ).ValeurPropriete );
			Assert.Equal( 11, ancienne.GetPropriete( "Connector type" ).ValeurPropriete );
			Assert.Equal( false, ancienne.GetPropriete( "Display line" ).ValeurPropriete );

			// With no old values at all, diameter value and thickness become -1 and the connector
			// type takes the host default.
			AScConnexion sansValeurs = MettreAJour( new AScConnexion( 4 ) );
			Assert.Equal( -1, sansValeurs.GetPropriete( "Diameter value" ).ValeurPropriete );
			Assert.Equal( -1, sansValeurs.GetPropriete( "Thickness" ).ValeurPropriete );
			Assert.Equal( AScEnvironnement.GetDefautConnexionPredefinie(), sansValeurs.GetPropriete( "Connector type" ).ValeurPropriete );

			// These are the remaining line-type cases checked: "3" gives 12, "1" gives 13 and "7"
			// gives 10.
			Assert.Equal( 12, MettreAJour( AncienneConnexion( "3" ) ).GetPropriete( "Connector type" ).ValeurPropriete );
			Assert.Equal( 13, MettreAJour( AncienneConnexion( "1" ) ).GetPropriete( "Connector type" ).ValeurPropriete );
			Assert.Equal( 10, MettreAJour( AncienneConnexion( "7" ) ).GetPropriete( "Connector type" ).ValeurPropriete );

			// This connection already has "Diameter" and "Connector type". The test expects all
			// its values to stay as they are and no "Display line" to be added.
			AScConnexion aJour = AncienneConnexion( "0" );
			Hote.Ajouter( aJour, "Diameter", "DN10" );
			Hote.Ajouter( aJour, "Diameter value", 10 );
			Hote.Ajouter( aJour, "Connector type", 13 );
			MettreAJour( aJour );
			Assert.Equal( "DN10", aJour.GetPropriete( "Diameter" ).ValeurPropriete );
			Assert.Equal( 10, aJour.GetPropriete( "Diameter value" ).ValeurPropriete );
			Assert.Equal( 13, aJour.GetPropriete( "Connector type" ).ValeurPropriete );
			Assert.Null( aJour.GetPropriete( "Display line" ) );
		}

		[Fact]
		public void ChargerProprietesTitleBlock_DessinPuisPageEtPremierDocumentDuProjet()
		{
			// PagePrincipale is static, so the test starts with a fresh page and the finally block
			// puts back an empty one.
			AScEnvironnement.PagePrincipale = new AScPage();
			try
			{
				Hote.Ajouter( AScEnvironnement.PagePrincipale.Noeud, AScTypePropriete.ASC_PROP_PAGE_DISCLAIMER, "Avertissement" );
				Hote.Ajouter( AScEnvironnement.PagePrincipale.Noeud, AScTypePropriete.ASC_PROP_PAGE_COMPAGNY_NAME, "Société de la page" );
				AScProjet projet = new AScProjet( 1 );
				AScNoeud document = new AScNoeud( 8 );
				Hote.Ajouter( document, AScTypePropriete.ASC_PROP_PROJECT_NAME, "Presse" );
				Hote.Ajouter( document, AScTypePropriete.ASC_PROP_ASSEMBLY_NUMBER, "A-12" );
				AScNoeud second = new AScNoeud( 8 );
				Hote.Ajouter( second, AScTypePropriete.ASC_PROP_PROJECT_NAME, "Autre" );
				Hote.Ajouter( second, AScTypePropriete.ASC_PROP_ASSEMBLY_NUMBER, "B-7" );
				// The type-5 node comes first and the "Autre" document second. The asserts expect
				// the first type-8 node, "Presse"/"A-12", to be used.
				projet.ListeNoeudFils.Add( new AScNoeud( 5 ) );
				projet.ListeNoeudFils.Add( document );
				projet.ListeNoeudFils.Add( second );

				HFcDiagram diagramme = new HFcDiagram();
				diagramme.NoeudParent = projet;
				// The drawing already has its own company name, which must win over the page's.
				// The disclaimer is missing on the drawing, so it is taken from the page.
				diagramme.AjouterPropriete( 1, AScTypePropriete.ASC_PROP_DRAWING_COMPAGNY_NAME, "Société du dessin", 0, 1, 0, string.Empty );
				Assert.Equal( true, Hote.Appeler( diagramme, "ChargerProprietesTitleBlock" ) );
				Assert.Equal( "Avertissement", diagramme.GetPropriete( AScTypePropriete.ASC_PROP_DRAWING_DISCLAIMER ).ValeurPropriete );
				Assert.Equal( "Société du dessin", diagramme.GetPropriete( AScTypePropriete.ASC_PROP_DRAWING_COMPAGNY_NAME ).ValeurPropriete );
				Assert.Equal( "Presse", ( (ASiPropriete)Hote.Champ( diagramme, "m_propProjectName" ) ).ValeurPropriete );
				Assert.Equal( "A-12", ( (ASiPropriete)Hote.Champ( diagramme, "m_propAssemblyNumber" ) ).ValeurPropriete );

				HFcDiagram sansDocument = new HFcDiagram();
				sansDocument.NoeudParent = new AScProjet( 1 );
				// A project with no type-8 document makes the load return false.
				Assert.Equal( false, Hote.Appeler( sansDocument, "ChargerProprietesTitleBlock" ) );

				HFcDiagram cartoucheCache = new HFcDiagram();
				cartoucheCache.NoeudParent = projet;
				// With m_afficherTitleBlock set to false, the load returns false even though the
				// project is complete.
				typeof( AScDiagram ).GetField( "m_afficherTitleBlock", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic ).SetValue( cartoucheCache, false );
				Assert.Equal( false, Hote.Appeler( cartoucheCache, "ChargerProprietesTitleBlock" ) );
			}
			finally
			{
				AScEnvironnement.PagePrincipale = new AScPage();
			}
		}
	}
}
