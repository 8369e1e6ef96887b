/*
 * Test helpers that act as the host around the module: reflection reaches methods and fields by
 * name, a manifold is built through the diagram's object factory under a new project with all six
 * dimensions set, and bitmap pixels are counted by exact colour.
 */
using System.Drawing;
using System.Reflection;
using ASInterfaces;

namespace HFDiagram.Tests
{
	/// <summary>
	/// Ce que l'hôte fait autour du module dans les tests : créer ses objets et appeler ses surcharges protégées
	/// </summary>
	internal static class Hote
	{
		/// <summary>
		/// Any visibility, instance members only, so protected overrides are found but static
		/// members are not.
		/// </summary>
		private const BindingFlags MEMBRES = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static ASiPropriete Ajouter( AScNoeud noeud, string nom, object valeur )
		{
			return noeud.AjouterPropriete( 0, nom, valeur, 0, 0, 0, string.Empty );
		}

		internal static object Appeler( object cible, string methode, params object[] arguments )
		{
			// An overloaded name makes GetMethod throw, and an unknown name yields null, so Invoke
			// then fails.
			return cible.GetType().GetMethod( methode, MEMBRES ).Invoke( cible, arguments );
		}

		internal static object Champ( object cible, string nom )
		{
			// Private fields declared on a base class of the runtime type are not found with these
			// flags.
			return cible.GetType().GetField( nom, MEMBRES ).GetValue( cible );
		}

		/// <summary>
		/// Un manifold demandé au module, sous un projet, avec ses dimensions en mm
		/// </summary>
		internal static HFcManifold NouveauManifold( double largeur, double hauteur, double profondeur )
		{
			HFcManifold manifold = (HFcManifold)new HFcDiagram().GetObject( 11, 0 );
			manifold.NoeudParent = new AScProjet( 1 );
			manifold.InitialiserSchema();
			manifold.GetPropriete( "Manifold width" ).ValeurPropriete = largeur;
			manifold.GetPropriete( "Manifold height" ).ValeurPropriete = hauteur;
			manifold.GetPropriete( "Manifold depth" ).ValeurPropriete = profondeur;
			// The BOM dimensions get the same values as the manifold dimensions.
			manifold.GetPropriete( "BOM width" ).ValeurPropriete = largeur;
			manifold.GetPropriete( "BOM height" ).ValeurPropriete = hauteur;
			manifold.GetPropriete( "BOM depth" ).ValeurPropriete = profondeur;
			return manifold;
		}

		internal static int Compter( Bitmap image, Color couleur )
		{
			int nombre = 0;
			for ( int x = 0; x < image.Width; x++ )
			{
				for ( int y = 0; y < image.Height; y++ )
				{
					// ToArgb is compared because Color equality also checks the colour's name, so
					// a named colour would not match the same unnamed pixel value.
					if ( image.GetPixel( x, y ).ToArgb() == couleur.ToArgb() )
					{
						nombre++;
					}
				}
			}
			return nombre;
		}
	}
}
