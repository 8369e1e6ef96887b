using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using ASInterfaces;

namespace HFDiagram
{
	/// <summary>
	/// Classe d'un diagramme de contrôle hydraulique
	/// </summary>
	public class HFcDiagram : ASDiagram.AScDiagram
	{
		// Champs
		protected MenuItem m_menuItem_PressureLine;
		protected MenuItem m_menuItem_DrainLine;
		protected MenuItem m_menuItem_PilotLine;

		#region Surcharges \ événements

			#region SetParam

			/// <summary>
			/// Initialiser un paramètre
			/// </summary>
			/// <param name="type">type du paramètre</param>
			/// <param name="param">paramètre dépendant du type</param>
			public override void SetParam( int type, Object param )
			{
				// ajuster l'action en fonction du type
				switch( type )
				{
					default :
					{
						// état avant le traitement par le diagramme parent
						base.SetParam( type, param );

						break;
					}
				}
			}

			#endregion SetParam

			#region GetParam

			/// <summary>
			/// Accéder à un paramètre
			/// </summary>
			/// <param name="type">type du paramètre à consulter</param>
			public override Object GetParam(int type)
			{
				// Stays null only if the base class returns null for a type not handled here.
				Object param = null;

				switch( type )
				{
					// These four parameter types answer true as soon as at least one object is
					// selected by GetListeObjetSelectionne(3), whatever the parameter is.
					case 1020 :
					case 1021 :
					case 1022 :
					case 1023 :
					{
						ArrayList liste = GetListeObjetSelectionne( 3 );
						if( liste.Count > 0 )
							param = true;
						else
							param = false;

						break;
					}
				default					:
					{
						param = base.GetParam( type );

						break;
					}
				}
				return param;
			}
	
			#endregion GetParam

		#endregion

		/// <summary>
		/// Permet d'initialiser le composant (appelée dans topDiagram)
		/// </summary>
		protected override void InitializeComponent()
		{
			// Intialiser les composants
			this.panel_Dessin = new ASDiagram.AScPanelGraphique();
			this.SuspendLayout();
			// 
			// panel_Dessin
			// 
			this.panel_Dessin.BackColor = System.Drawing.Color.Transparent;
			this.panel_Dessin.Location = new System.Drawing.Point(0, 0);
			this.panel_Dessin.Name = "panel_Dessin";
			this.panel_Dessin.Size = new System.Drawing.Size(8, 8);
			this.panel_Dessin.TabIndex = 0;
			// 
			// HFcDiagram
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(136, 118);
			this.Controls.Add(this.panel_Dessin);
			this.Name = "HFcDiagram";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Constructeur de classes
		/// </summary>
		public HFcDiagram() : base()
		{
			m_menuItem_PressureLine = null;
			m_menuItem_DrainLine = null;
			m_menuItem_PilotLine = null;
		}

		/// <summary>
		/// Demander un objet en passant par le module de diagramme.
		/// La création de l'objet fait référence au catalogue \ document spécifique.
		/// </summary>
		/// <param name="nIdf">identifiant du type d'objet à créer</param>
		/// <param name="nIdt">type de l'objet parent</param>
		public override object GetObject( int nIdf, int nIdt )
		{
			// Any identifier other than 10 or 11 returns null, so callers must handle a missing
			// object.
			Object objet = null;
			// ajuster l'action en fonction de l'identifiant du type d'objet demandé
			switch( nIdf )
			{
				// Cas d'un diagramme 
				case 10	:
				{
					// The diagram itself is returned, not a copy.
					objet = this;

					break;
				}
				// Cas d'un manifold
				case 11 :
				{
					objet = new HFcManifold();

					break;
				}
			}
			return objet;
		}

		/// <summary>
		/// Demander la mise à jour des menus (il ne faut pas supprimer les menus ajoutés par le module d'affaire)
		/// </summary>
		/// <param name="a_liste">liste éventuelle d'objets nécessaire à la mise à jour du menu</param>
		protected override void DemanderMAJMenuEtToolbar( ref ArrayList a_liste )
		{
			// ajoutr les menus et les barres d'outils du diagramme
			base.DemanderMAJMenuEtToolbar( ref a_liste );
		}

		#region Dessins

			/// <summary>
			/// Dessine le contenu du diagramme
			/// </summary>
			/// <param name="grfx"></param>
			/// <param name="bSelectionVisible"></param>
			public override void DessinerContenuFeuille( Graphics grfx, bool bSelectionVisible )
			{
				// effectuer les tracés de base
				base.DessinerContenuFeuille( grfx, bSelectionVisible );
			}

		#endregion

		#region Prix

			/// <summary>
			/// Demande la recherche du prix dans les matrices de prix associées au diagramme
			/// </summary>
			/// <param name="composant">composant à tester</param>
			public override void MAJPrix( ASInterfaces.ASiComposant composant )
			{
				// récupérer les informations de prix du composant
				base.MAJPrix( composant );
			}

		#endregion

		/// <summary>
		/// Demander de créer le label d'un composant
		/// </summary>
		/// <param name="composant">référence au composant</param>
		/// <param name="componentId">champ component Id</param>
		/// <param name="ancienLabel">ancien label éventuel</param>
		/// <returns>nouveau label du composant</returns>
		protected override string GetComponentLabel( ASInterfaces.ASiComposant composant, string componentId, string ancienLabel )
		{
			string label = string.Empty;
			// Only components of type 6000000 keep their previous label; every other component
			// starts from an empty label and ends up with the component id alone.
			if( composant.Idt == 6000000 )
			{
				label = ancienLabel;
			}

			// Keeps the text from the first " - " on, separator included, behind the new id: old
			// label "V1 - Relief" with id "V2" gives "V2 - Relief". A label without " - " is
			// dropped entirely.
			int position = label.IndexOf( " - " );
			if( position!= -1 )
			{
				label = label.Remove( 0, position );
			}
			else
			{
				label = string.Empty;
			}
			return componentId + label;
		}

		#region Connexion

			/// <summary>
			/// Appelée lors de l'initialisation des propriétés d'une connexion dont
			/// la version est inférieure à la version du catalogue.
			/// </summary>
			/// <param name="connexion">référence à la connexion en cours de modification</param>
			protected override void MAJFromVersion( ASInterfaces.ASiConnexion connexion )
			{
				//////////////////////////////////////////
				// Anciennes propriétés à sauvegarder
				//////////////////////////////////////////
				ASInterfaces.ASiPropriete prop = connexion.GetPropriete( "Diameter" );
				// A connection that already has "Diameter" is taken to be upgraded and skips the
				// property rebuild; the connector type conversion below still runs.
				if ( prop == null )
				{
					// -1 marks a value that was missing in the old connection; it is written back
					// as is.
					int diamet = -1;
					prop = connexion.GetPropriete( "Diameter value" );
					if ( prop != null )
					{
						// The old values must be read before InitialiserProprietes, which rebuilds
						// the property set, so they can be restored afterwards. A non-numeric
						// stored value makes int.Parse throw and stops the upgrade.
						diamet = int.Parse(prop.ValeurPropriete.ToString());
					}

					System.Drawing.Color couleur = System.Drawing.Color.Black;
					prop = connexion.GetPropriete( "Color" );
					if ( prop != null )
					{
						// The cast assumes the stored value is a Color; any other type throws.
						couleur = (System.Drawing.Color) prop.ValeurPropriete;
					}

					int epaisse  = -1;
					prop = connexion.GetPropriete( "Thickness" );
					if ( prop != null )
					{
						epaisse  = int.Parse(prop.ValeurPropriete.ToString());
					}

					//////////////////////////////////////////
					// Ajouter les nouveaux propriétés 
					//////////////////////////////////////////
					// ajouter les types du diamètre, type utilisé par la ligne et hauteur du corps
					connexion.InitialiserProprietes();

					// Each restored value is written only if the rebuilt property set contains
					// that name.
					prop = connexion.GetPropriete( "Diameter value" );
					if ( prop != null )
					{
						prop.ValeurPropriete = diamet;
					}

					prop = connexion.GetPropriete( "Color" );
					if ( prop != null )
					{
						prop.ValeurPropriete = couleur;
					}

					prop = connexion.GetPropriete( "Thickness" );
					if ( prop != null )
					{
						prop.ValeurPropriete = epaisse;
					}
				}

				// convertir le line type en connector type
				ASInterfaces.ASiPropriete propLigneType	= connexion.GetPropriete( "Line type" );
				prop = connexion.GetPropriete( "Connector type" );
				// Runs once per connection: after "Connector type" is added, later calls leave it
				// untouched.
				if ( prop == null )
				{
					// Used as is when the connection has no "Line type" at all.
					int nConnecteurLigne = AScEnvironnement.GetDefautConnexionPredefinie();
					if ( propLigneType != null )
					{
						// Old line type 0 maps to 11, 3 to 12, 1 to 13, and any other value to 10.
						switch( int.Parse(propLigneType.ValeurPropriete.ToString()) )
						{
							case 0 :
								nConnecteurLigne = 11;
								break;
							case 3 :
								nConnecteurLigne = 12;
								break;
							case 1 :
								nConnecteurLigne =13;
								break;
							default :
								nConnecteurLigne = 10;
								break;
						}
					}

					prop = connexion.AjouterPropriete( 2, "Connector type", nConnecteurLigne, 1, 0, 3, string.Empty );

					ASInterfaces.ASiPropriete propAfficherLigne = connexion.GetPropriete( "Display line" );
					if ( propAfficherLigne == null )
					{
						// "Display line" is added with false only when the conversion happens and
						// the property is still absent.
						propAfficherLigne = connexion.AjouterPropriete( 6, "Display line", false, 1, 0, 3, string.Empty );
					}
				}
			}

		#endregion

			#region TitleBlock

			/// <summary>
			/// Charger les champs du cartouche de dessin
			/// </summary>
			protected override bool ChargerProprietesTitleBlock()
			{
				// Returns true only when the title block is shown and all four fields are found;
				// otherwise false.
				if( m_afficherTitleBlock == true )
				{
					// The lookup runs only while one of the cached fields is still null; once all
					// four are found they are reused on later calls.
					if (
						( m_propDisclaimer == null )
						||	( m_propCompagnyName == null )
						||	( m_propProjectName == null )
						||	( m_propAssemblyNumber == null )
						)
					{
						// la propriété doit d'abord exister dans le diagramme
						m_propDisclaimer = GetPropriete( AScTypePropriete.ASC_PROP_DRAWING_DISCLAIMER );
						// The drawing property takes priority; the page value is only copied in
						// when the drawing has none, and stays null if the page has none either.
						if ( m_propDisclaimer == null )
						{
							// copier le champ de la propriété de la page
							ASInterfaces.ASiPropriete valeur = AScEnvironnement.PagePrincipale.Noeud.GetPropriete( AScTypePropriete.ASC_PROP_PAGE_DISCLAIMER );
							if ( valeur != null )
								m_propDisclaimer = AjouterPropriete( 1, AScTypePropriete.ASC_PROP_DRAWING_DISCLAIMER, valeur.ValeurPropriete.ToString(), 0, 1, 0, string.Empty );
						}

						// la propriété doit d'abord exister dans le diagramme
						m_propCompagnyName = GetPropriete( AScTypePropriete.ASC_PROP_DRAWING_COMPAGNY_NAME );
						if ( m_propCompagnyName == null )
						{
							// copier le champ de la propriété de la page
							ASInterfaces.ASiPropriete valeur = AScEnvironnement.PagePrincipale.Noeud.GetPropriete( AScTypePropriete.ASC_PROP_PAGE_COMPAGNY_NAME );
							if ( valeur != null )
								m_propCompagnyName = AjouterPropriete( 1, AScTypePropriete.ASC_PROP_DRAWING_COMPAGNY_NAME, valeur.ValeurPropriete.ToString(), 0, 1, 0, string.Empty );
						}

						// Récupérer les propriétés du document
						ASInterfaces.ASiNoeud parent = NoeudParent; // le document est le parent du diagramme
						if ( parent!= null )
						{
							// Project name and assembly number come from the first child of type 8
							// of the parent node; later children of that type are ignored.
							foreach ( ASInterfaces.ASiNoeud Noeud in parent.ListeNoeudFils )
							{
								// vérifier le document
								if ( Noeud.TypeDeNoeud == 8 )
								{
									// Both are read from the same node and may still be null if
									// that node lacks them.
									m_propProjectName = Noeud.GetPropriete( AScTypePropriete.ASC_PROP_PROJECT_NAME );
									m_propAssemblyNumber = Noeud.GetPropriete( AScTypePropriete.ASC_PROP_ASSEMBLY_NUMBER );
									break;
								}
							}
						}
					}

					if (
						( m_propDisclaimer == null )
						||	( m_propCompagnyName == null )
						||	( m_propProjectName == null )
						||	( m_propAssemblyNumber == null )
						)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				else
				{
					return false;
				}
			}

			#endregion TitleBlock
	}
}
