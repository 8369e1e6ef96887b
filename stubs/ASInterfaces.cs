// Stand-in pour l'hôte : remplace la bibliothèque ASInterfaces du programme hôte, qui n'est pas
// dans ce dépôt. Seuls les membres qu'utilise src/ y sont, avec un comportement simple.
using System;
using System.Collections;
using System.Windows.Forms;

namespace ASInterfaces
{
	/// <summary>
	/// Noeud de l'arbre du document
	/// </summary>
	public interface ASiNoeud
	{
		int TypeDeNoeud { get; }
		ArrayList ListeNoeudFils { get; }
		ASiPropriete GetPropriete( string nom );
	}

	/// <summary>
	/// Composant du catalogue placé dans un diagramme
	/// </summary>
	public interface ASiComposant : ASiNoeud
	{
		bool IsOfType( int type );
		bool IsManifoldOnly { get; }
		int Idt { get; }
		int Idf { get; }
		void LoadImageSymbole( string chemin );
	}

	/// <summary>
	/// Propriété d'un noeud
	/// </summary>
	public interface ASiPropriete
	{
		object ValeurPropriete { get; set; }
		int UniteCourante { set; }
		object ValeurProprieteAvecUniteArrondie { get; }
		string ValeurProprieteAvecUnite { set; }
	}

	/// <summary>
	/// Connexion entre deux composants
	/// </summary>
	public interface ASiConnexion : ASiNoeud
	{
		void InitialiserProprietes();
		ASiPropriete AjouterPropriete( int typePropriete, string nom, object valeur, int attribut1, int attribut2, int attribut3, string texteAttribut );
	}

	/// <summary>
	/// Projet qui contient les documents et les diagrammes
	/// </summary>
	public interface ASiProjet : ASiNoeud
	{
		bool IsModified { set; }
	}

	/// <summary>
	/// Noms des propriétés du cartouche
	/// </summary>
	public static class AScTypePropriete
	{
		public const string ASC_PROP_DRAWING_DISCLAIMER = "Drawing disclaimer";
		public const string ASC_PROP_PAGE_DISCLAIMER = "Page disclaimer";
		public const string ASC_PROP_DRAWING_COMPAGNY_NAME = "Drawing company name";
		public const string ASC_PROP_PAGE_COMPAGNY_NAME = "Page company name";
		public const string ASC_PROP_PROJECT_NAME = "Project name";
		public const string ASC_PROP_ASSEMBLY_NUMBER = "Assembly number";
	}

	/// <summary>
	/// Services et réglages de l'hôte
	/// </summary>
	public static class AScEnvironnement
	{
		public const int UNITE_MILLIMETRE = 0;
		public const int UNITE_POUCE = 1;

		/// <summary>
		/// Système de mesure choisi dans l'hôte : "metric", sinon les pouces
		/// </summary>
		public static string DefaultMeasureSystem { get; set; } = "metric";

		/// <summary>
		/// Page principale de l'hôte
		/// </summary>
		public static AScPage PagePrincipale { get; set; } = new AScPage();

		/// <summary>
		/// Dossier de l'application hôte
		/// </summary>
		public static string CheminApplication
		{
			get { return Application.StartupPath; }
		}

		/// <summary>
		/// Traduire un texte (les tables de traduction de l'hôte ne sont pas reprises : le texte reste tel quel)
		/// </summary>
		public static string Traduit( string texte )
		{
			return texte;
		}

		/// <summary>
		/// Traduire le texte d'un contrôle et de ses fils
		/// </summary>
		public static void TraductionControles( Control controle )
		{
			controle.Text = Traduit( controle.Text );
			foreach ( Control fils in controle.Controls )
			{
				TraductionControles( fils );
			}
		}

		/// <summary>
		/// Unité par défaut d'un type d'unité (12 : longueur, la seule que connaît le stand-in)
		/// </summary>
		public static int GetUniteParDefaut( int typeUnite, string systemeDeMesure )
		{
			return systemeDeMesure == "metric" ? UNITE_MILLIMETRE : UNITE_POUCE;
		}

		/// <summary>
		/// Type de connecteur prédéfini par défaut de l'hôte : la ligne simple
		/// </summary>
		public static int GetDefautConnexionPredefinie()
		{
			return 10;
		}
	}
}
