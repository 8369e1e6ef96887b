// Stand-in pour l'hôte : remplace la bibliothèque ASDiagram du programme hôte, qui n'est pas dans
// ce dépôt. Ses classes de base font le câblage de l'hôte ; le rendu des symboles, les matrices de
// prix et les menus de l'hôte ne sont pas repris.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ASInterfaces;

namespace ASDiagram
{
	/// <summary>
	/// Panneau de dessin d'un diagramme
	/// </summary>
	public class AScPanelGraphique : Panel
	{
	}

	/// <summary>
	/// Barre de progression de l'hôte
	/// </summary>
	public class AScBarreProgression : ProgressBar
	{
		public int ValeurProgression
		{
			get { return Value; }
			set { Value = value; }
		}

		public void Afficher( bool afficher, string texte )
		{
			Visible = afficher;
			Text = texte;
		}
	}

	/// <summary>
	/// Diagramme de l'hôte : une fenêtre et un noeud
	/// </summary>
	public abstract class AScDiagram : Form, ASiNoeud
	{
		private const int TYPE_NOEUD_DIAGRAMME = 10;

		protected AScPanelGraphique panel_Dessin;
		protected bool m_afficherTitleBlock = true;
		protected ASiPropriete m_propDisclaimer;
		protected ASiPropriete m_propCompagnyName;
		protected ASiPropriete m_propProjectName;
		protected ASiPropriete m_propAssemblyNumber;
		private readonly AScNoeud m_noeud = new AScNoeud( TYPE_NOEUD_DIAGRAMME );
		private readonly Hashtable m_parametres = new Hashtable();

		/// <summary>
		/// Constructeur : les composants du module, puis le dessin de la feuille en millimètres
		/// </summary>
		protected AScDiagram()
		{
			InitializeComponent();
			panel_Dessin.Paint += new PaintEventHandler( panel_Dessin_Paint );
		}

		public ASiNoeud NoeudParent { get; set; }

		public int TypeDeNoeud
		{
			get { return m_noeud.TypeDeNoeud; }
		}

		public ArrayList ListeNoeudFils
		{
			get { return m_noeud.ListeNoeudFils; }
		}

		public ASiPropriete GetPropriete( string nom )
		{
			return m_noeud.GetPropriete( nom );
		}

		public ASiPropriete AjouterPropriete( int typePropriete, string nom, object valeur, int attribut1, int attribut2, int attribut3, string texteAttribut )
		{
			return m_noeud.AjouterPropriete( typePropriete, nom, valeur, attribut1, attribut2, attribut3, texteAttribut );
		}

		/// <summary>
		/// Fils sélectionnés d'un type de noeud
		/// </summary>
		public ArrayList GetListeObjetSelectionne( int typeDeNoeud )
		{
			ArrayList liste = new ArrayList();
			foreach ( ASiNoeud noeud in ListeNoeudFils )
			{
				if ( noeud.TypeDeNoeud == typeDeNoeud && noeud is AScNoeud && ( (AScNoeud)noeud ).Selectionne )
				{
					liste.Add( noeud );
				}
			}
			return liste;
		}

		protected abstract void InitializeComponent();

		public virtual void SetParam( int type, object param )
		{
			m_parametres[type] = param;
		}

		public virtual object GetParam( int type )
		{
			return m_parametres[type];
		}

		public virtual object GetObject( int nIdf, int nIdt )
		{
			return null;
		}

		protected virtual void DemanderMAJMenuEtToolbar( ref ArrayList a_liste )
		{
		}

		/// <summary>
		/// Tracés de base : le fond de la feuille
		/// </summary>
		public virtual void DessinerContenuFeuille( Graphics grfx, bool bSelectionVisible )
		{
			grfx.Clear( BackColor );
		}

		public virtual void MAJPrix( ASiComposant composant )
		{
		}

		protected virtual string GetComponentLabel( ASiComposant composant, string componentId, string ancienLabel )
		{
			return componentId;
		}

		protected virtual void MAJFromVersion( ASiConnexion connexion )
		{
		}

		protected virtual bool ChargerProprietesTitleBlock()
		{
			return false;
		}

		private void panel_Dessin_Paint( object sender, PaintEventArgs e )
		{
			e.Graphics.PageUnit = GraphicsUnit.Millimeter;
			DessinerContenuFeuille( e.Graphics, false );
		}
	}

	/// <summary>
	/// Manifold de l'hôte : la légende des dimensions en haut, la feuille des vues en dessous
	/// </summary>
	public abstract class AScManifold : AScDiagram
	{
		protected Panel panel_Dimensions;
		protected ListBox listBox_Composants;
		protected string m_Width = string.Empty;
		protected string m_Height = string.Empty;
		protected string m_Depth = string.Empty;
		protected ASiPropriete m_propLargeurManifold;
		protected ASiPropriete m_propHauteurManifold;
		protected ASiPropriete m_propProfondeurManifold;
		protected ASiPropriete m_propLargeurManifoldBOM;
		protected ASiPropriete m_propHauteurManifoldBOM;
		protected ASiPropriete m_propProfondeurManifoldBOM;
		protected RectangleF m_rectTop;
		protected RectangleF m_rectFront;
		protected RectangleF m_rectBottom;
		protected RectangleF m_rectBack;
		protected RectangleF m_rectLeft;
		protected RectangleF m_rectRight;

		protected AScManifold()
		{
			panel_Dimensions.Paint += new PaintEventHandler( panel_Dimensions_Paint );
			panel_Dimensions.Click += new EventHandler( panel_Dimensions_Click );
		}

		public SizeF DimensionFeuilleMm { get; set; }

		public PointF PositionFeuilleMm { get; } = new PointF( 10f, 10f );

		public float FacteurDeZoom { get; } = 1f;

		public AScBarreProgression BarreProgression { get; private set; }

		protected override void InitializeComponent()
		{
			panel_Dimensions = new Panel();
			listBox_Composants = new ListBox();
			panel_Dessin = new AScPanelGraphique();
			BarreProgression = new AScBarreProgression();
			SuspendLayout();
			panel_Dimensions.BackColor = Color.DimGray;
			panel_Dimensions.Bounds = new Rectangle( 0, 0, 270, 200 );
			panel_Dimensions.Name = "panel_Dimensions";
			listBox_Composants.Bounds = new Rectangle( 280, 10, 300, 180 );
			listBox_Composants.Name = "listBox_Composants";
			panel_Dessin.Bounds = new Rectangle( 0, 200, 1260, 700 );
			panel_Dessin.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			BarreProgression.Dock = DockStyle.Bottom;
			BarreProgression.Visible = false;
			ClientSize = new Size( 1260, 920 );
			Controls.AddRange( new Control[] { panel_Dimensions, listBox_Composants, panel_Dessin, BarreProgression } );
			Text = "Manifold";
			ResumeLayout( false );
		}

		/// <summary>
		/// Propriétés du manifold : les dimensions des vues en mm et leurs jumelles de nomenclature dans l'unité par défaut
		/// </summary>
		public virtual void InitialiserSchema()
		{
			m_propLargeurManifold = AjouterPropriete( 0, "Manifold width", 0.0, 0, 0, 0, string.Empty );
			m_propHauteurManifold = AjouterPropriete( 0, "Manifold height", 0.0, 0, 0, 0, string.Empty );
			m_propProfondeurManifold = AjouterPropriete( 0, "Manifold depth", 0.0, 0, 0, 0, string.Empty );
			m_propLargeurManifoldBOM = AjouterPropriete( 0, "BOM width", 0.0, 0, 0, 0, string.Empty );
			m_propHauteurManifoldBOM = AjouterPropriete( 0, "BOM height", 0.0, 0, 0, 0, string.Empty );
			m_propProfondeurManifoldBOM = AjouterPropriete( 0, "BOM depth", 0.0, 0, 0, 0, string.Empty );
			int unite = AScEnvironnement.GetUniteParDefaut( 12, AScEnvironnement.DefaultMeasureSystem );
			m_propLargeurManifoldBOM.UniteCourante = unite;
			m_propHauteurManifoldBOM.UniteCourante = unite;
			m_propProfondeurManifoldBOM.UniteCourante = unite;
		}

		/// <summary>
		/// À l'ouverture, la légende montre les dimensions de nomenclature
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			m_Width = m_propLargeurManifoldBOM.ValeurProprieteAvecUniteArrondie.ToString();
			m_Height = m_propHauteurManifoldBOM.ValeurProprieteAvecUniteArrondie.ToString();
			m_Depth = m_propProfondeurManifoldBOM.ValeurProprieteAvecUniteArrondie.ToString();
			base.OnLoad( e );
		}

		protected abstract void DessinerDimensions( Graphics grfx, bool impression );

		protected abstract void DessinerVuesOrthogonales( Graphics grfx, bool selectionVisible );

		protected abstract void panel_Dimensions_Click( object sender, EventArgs e );

		protected abstract bool bVerifierComposantDeBonType( int typeReference, int type );

		public abstract string GetListeLabelsComposantsAvecCaviteSurManifold( string a_Face, out int a_nombreTrouve );

		public abstract string GetListeLabelsPortsSurManifold( string a_Face, out int a_nombreTrouve );

		/// <summary>
		/// La feuille du manifold : son fond, puis ses vues orthogonales
		/// </summary>
		public override void DessinerContenuFeuille( Graphics grfx, bool bSelectionVisible )
		{
			base.DessinerContenuFeuille( grfx, bSelectionVisible );
			DessinerVuesOrthogonales( grfx, bSelectionVisible );
		}

		/// <summary>
		/// Lire les fils du manifold, écrits par un BinaryFormatter
		/// </summary>
		public virtual void DeSerializeNoeud( IFormatter formatter, Stream openStream )
		{
			ListeNoeudFils.Clear();
			ListeNoeudFils.AddRange( (ICollection)formatter.Deserialize( openStream ) );
		}

		/// <summary>
		/// Face du manifold où est placé un composant : sa propriété "Face"
		/// </summary>
		public string GetFaceComposant( ASiComposant composant )
		{
			ASiPropriete face = composant.GetPropriete( "Face" );
			return face == null ? string.Empty : face.ValeurPropriete.ToString();
		}

		/// <summary>
		/// Remplir la liste des composants du manifold
		/// </summary>
		protected void MAJListeComposants()
		{
			listBox_Composants.Items.Clear();
			foreach ( ASiNoeud noeud in ListeNoeudFils )
			{
				if ( noeud.TypeDeNoeud == 3 )
				{
					listBox_Composants.Items.Add( noeud );
				}
			}
		}

		private void panel_Dimensions_Paint( object sender, PaintEventArgs e )
		{
			e.Graphics.PageUnit = GraphicsUnit.Pixel;
			DessinerDimensions( e.Graphics, false );
		}
	}
}
