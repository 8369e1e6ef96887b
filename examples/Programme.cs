using System;
using System.Windows.Forms;
using ASInterfaces;
using HFDiagram;

namespace HFDiagramExemple
{
	/// <summary>
	/// Fait la part de l'hôte : charge le module, lui demande un manifold et l'ouvre
	/// </summary>
	public static class Programme
	{
		[STAThread]
		public static void Main()
		{
			HFcDiagram diagramme = new HFcDiagram();
			HFcManifold manifold = (HFcManifold)diagramme.GetObject( 11, 0 );
			manifold.NoeudParent = new AScProjet( 1 );
			manifold.InitialiserSchema();

			// largeur, hauteur et profondeur en mm, pour les vues et pour la nomenclature
			manifold.GetPropriete( "Manifold width" ).ValeurPropriete = 100.0;
			manifold.GetPropriete( "Manifold height" ).ValeurPropriete = 40.0;
			manifold.GetPropriete( "Manifold depth" ).ValeurPropriete = 30.0;
			manifold.GetPropriete( "BOM width" ).ValeurPropriete = 100.0;
			manifold.GetPropriete( "BOM height" ).ValeurPropriete = 40.0;
			manifold.GetPropriete( "BOM depth" ).ValeurPropriete = 30.0;

			Application.Run( manifold );
		}
	}
}
