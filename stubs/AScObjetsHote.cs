// Stand-in pour l'hôte : les objets que le programme hôte crée et donne au module (propriété,
// noeud, composant, connexion, projet, page principale), en classes simples.
using System;
using System.Collections;
using System.Drawing;

namespace ASInterfaces
{
	/// <summary>
	/// Propriété : une longueur est gardée en mm et lue ou saisie dans l'unité courante
	/// </summary>
	[Serializable]
	public class AScPropriete : ASiPropriete
	{
		private const double MM_PAR_POUCE = 25.4;

		public AScPropriete( object valeur )
		{
			ValeurPropriete = valeur;
		}

		public object ValeurPropriete { get; set; }

		public int UniteCourante { get; set; } = AScEnvironnement.UNITE_MILLIMETRE;

		/// <summary>
		/// Valeur dans l'unité courante, arrondie au centième
		/// </summary>
		public object ValeurProprieteAvecUniteArrondie
		{
			get { return Math.Round( Convert.ToDouble( ValeurPropriete ) / MmParUnite, 2 ); }
		}

		/// <summary>
		/// Saisie d'un texte dans l'unité courante
		/// </summary>
		public string ValeurProprieteAvecUnite
		{
			set { ValeurPropriete = double.Parse( value ) * MmParUnite; }
		}

		private double MmParUnite
		{
			get { return UniteCourante == AScEnvironnement.UNITE_POUCE ? MM_PAR_POUCE : 1.0; }
		}
	}

	/// <summary>
	/// Noeud simple : ses propriétés par nom et ses fils
	/// </summary>
	[Serializable]
	public class AScNoeud : ASiNoeud
	{
		private readonly int m_typeDeNoeud;
		private readonly ArrayList m_listeNoeudFils = new ArrayList();
		private readonly Hashtable m_proprietes = new Hashtable();

		public AScNoeud( int typeDeNoeud )
		{
			m_typeDeNoeud = typeDeNoeud;
		}

		public int TypeDeNoeud
		{
			get { return m_typeDeNoeud; }
		}

		public ArrayList ListeNoeudFils
		{
			get { return m_listeNoeudFils; }
		}

		/// <summary>
		/// Noeud sélectionné par l'utilisateur dans son diagramme
		/// </summary>
		public bool Selectionne { get; set; }

		public ASiPropriete GetPropriete( string nom )
		{
			return (ASiPropriete)m_proprietes[nom];
		}

		/// <summary>
		/// Ajouter ou remplacer une propriété ; le stand-in garde le nom et la valeur, pas les attributs d'affichage
		/// </summary>
		public ASiPropriete AjouterPropriete( int typePropriete, string nom, object valeur, int attribut1, int attribut2, int attribut3, string texteAttribut )
		{
			ASiPropriete propriete = new AScPropriete( valeur );
			m_proprietes[nom] = propriete;
			return propriete;
		}
	}

	/// <summary>
	/// Composant (noeud de type 3) ; son Idt est sa propriété "Idt"
	/// </summary>
	[Serializable]
	public class AScComposant : AScNoeud, ASiComposant
	{
		public AScComposant() : base( 3 )
		{
		}

		public int Idf { get; set; }

		public int TypeComposant { get; set; }

		public bool IsManifoldOnly { get; set; }

		/// <summary>
		/// Chemin donné au dernier chargement de l'image du symbole
		/// </summary>
		public string CheminImageSymbole { get; private set; }

		public int Idt
		{
			get
			{
				ASiPropriete idt = GetPropriete( "Idt" );
				return idt == null ? 0 : Convert.ToInt32( idt.ValeurPropriete );
			}
		}

		public bool IsOfType( int type )
		{
			return TypeComposant == type;
		}

		public void LoadImageSymbole( string chemin )
		{
			CheminImageSymbole = chemin;
		}
	}

	/// <summary>
	/// Connexion ; ses propriétés de catalogue sont remises à leur valeur par défaut par InitialiserProprietes
	/// </summary>
	public class AScConnexion : AScNoeud, ASiConnexion
	{
		public AScConnexion( int typeDeNoeud ) : base( typeDeNoeud )
		{
		}

		public void InitialiserProprietes()
		{
			AjouterPropriete( 1, "Diameter", string.Empty, 0, 0, 0, string.Empty );
			AjouterPropriete( 2, "Diameter value", 0, 0, 0, 0, string.Empty );
			AjouterPropriete( 0, "Color", Color.Black, 0, 0, 0, string.Empty );
			AjouterPropriete( 2, "Thickness", 1, 0, 0, 0, string.Empty );
		}
	}

	/// <summary>
	/// Projet, parent des diagrammes
	/// </summary>
	public class AScProjet : AScNoeud, ASiProjet
	{
		public AScProjet( int typeDeNoeud ) : base( typeDeNoeud )
		{
		}

		public bool IsModified { get; set; }
	}

	/// <summary>
	/// Page principale de l'hôte et son noeud
	/// </summary>
	public class AScPage
	{
		public AScNoeud Noeud { get; } = new AScNoeud( 0 );
	}
}
