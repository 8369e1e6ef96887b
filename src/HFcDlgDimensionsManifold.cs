/*
 * Shows a modal dialog for editing a manifold's height, width and depth. The constructor keeps the
 * three property objects it is given, sets the thread culture to English, builds and translates
 * the controls, and gives all three properties the same default unit for the current measure
 * system. It then fills the text boxes from each property's rounded value and labels them "mm" for
 * metric or "in" otherwise. OnOk_Click writes the edited text back into those same property
 * objects.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ASInterfaces;

namespace HFDiagram
{
	/// <summary>
	/// Dialog box to set the dimensions of a manifold of the schematic.
	/// </summary>
	public class HFcDlgDimensionsManifold : System.Windows.Forms.Form
	{
	#region Champs
		private System.Windows.Forms.Button	m_butOk;
		private System.Windows.Forms.Button	m_butCancel;
		private System.Windows.Forms.TextBox m_editHauteur;
		private System.Windows.Forms.TextBox m_editLargeur;
		private System.Windows.Forms.TextBox m_editProfondeur;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// These hold the caller's own property objects, so the assignments in OnOk_Click change
		/// what the caller sees without any return value.
		/// </summary>
		private ASInterfaces.ASiPropriete m_propHauteur;
		private ASInterfaces.ASiPropriete m_propLargeur;
		private ASInterfaces.ASiPropriete m_propProfondeur;
		private System.ComponentModel.Container components = null;

		#endregion

		/// <summary>
		/// Constructeur de la classe pour dialog box 
		/// </summary>
		/// <param name="a_parent"></param>
		/// <param name="propWidth">largeur du manifold</param>
		/// <param name="propHeight">hauteur du manifold</param>
		/// <param name="propDepth">profondeur du manifold</param>
		public HFcDlgDimensionsManifold( ASInterfaces.ASiNoeud a_parent, ref ASInterfaces.ASiPropriete propWidth, ref ASInterfaces.ASiPropriete propHeight, ref ASInterfaces.ASiPropriete propDepth )
		{
			// mémoriser les propriétés
			m_propHauteur = propHeight;
			m_propLargeur = propWidth;
			m_propProfondeur = propDepth;

			// ajuster la culture
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo( "en" );
			// Both cultures are set on the current thread, so number formatting, parsing and UI
			// language follow English rules for everything on that thread afterwards, not just
			// this form.
			System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo( "en" );
			
			// Required to design the forms
			InitializeComponent();

			// traduction des composants et popup menu
			AScEnvironnement.TraductionControles( this );

			//Initialisation des "unitelabel"
			string unite = string.Empty;
			// Any measure system string other than exactly "metric" makes the labels show inches.
			if( AScEnvironnement.DefaultMeasureSystem == "metric" )
			{
				unite = AScEnvironnement.Traduit("mm");
			}
			else
			{
				unite = AScEnvironnement.Traduit("in");
			}

			//Choix de l'unité par défaut
			int unitecourante = AScEnvironnement.GetUniteParDefaut(12, AScEnvironnement.DefaultMeasureSystem);
			// All three properties get this unit before the boxes are filled below, so the
			// displayed values and the text later written back share one unit.
			m_propHauteur.UniteCourante = unitecourante;
			m_propLargeur.UniteCourante = unitecourante;
			m_propProfondeur.UniteCourante = unitecourante;

			//Affichage des valeurs sur la boîte de dialogue
			m_editHauteur.Text = m_propHauteur.ValeurProprieteAvecUniteArrondie.ToString();
			m_editLargeur.Text = m_propLargeur.ValeurProprieteAvecUniteArrondie.ToString();
			m_editProfondeur.Text = m_propProfondeur.ValeurProprieteAvecUniteArrondie.ToString();

			//Iniatilisation des unités
			label4.Text = unite;
			// label4 to label6 sit beside the three boxes; InitializeComponent gives them no text,
			// so they stay blank until this point.
			label5.Text = unite;
			label6.Text = unite;
		}

		/// <summary>
		/// Destructeur de la classe pour dialog box
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Dessiner la boite de dialogues
		/// </summary>
		private void InitializeComponent()
		{ 
			this.m_editHauteur	= new System.Windows.Forms.TextBox();
			this.m_editLargeur = new System.Windows.Forms.TextBox();
			this.m_editProfondeur = new System.Windows.Forms.TextBox();
			this.m_butOk = new System.Windows.Forms.Button();
			this.m_butCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_editHauteur
			// 
			this.m_editHauteur.Location = new System.Drawing.Point(120, 24);
			this.m_editHauteur.Name = "m_editHauteur";
			this.m_editHauteur.Size = new System.Drawing.Size(64, 20);
			this.m_editHauteur.TabIndex = 0;
			this.m_editHauteur.Text = "";
			// 
			// m_editLargeur
			// 
			this.m_editLargeur.Location = new System.Drawing.Point(120, 56);
			this.m_editLargeur.Name = "m_editLargeur";
			this.m_editLargeur.Size = new System.Drawing.Size(64, 20);
			this.m_editLargeur.TabIndex = 1;
			this.m_editLargeur.Text = "";
			// 
			// m_editProfondeur
			// 
			this.m_editProfondeur.Location = new System.Drawing.Point(120, 88);
			this.m_editProfondeur.Name = "m_editProfondeur";
			this.m_editProfondeur.Size = new System.Drawing.Size(64, 20);
			this.m_editProfondeur.TabIndex = 2;
			this.m_editProfondeur.Text = "";
			// 
			// m_butOk
			// 
			this.m_butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_butOk.Location = new System.Drawing.Point(24, 136);
			this.m_butOk.Name = "m_butOk";
			this.m_butOk.Size = new System.Drawing.Size(88, 24);
			this.m_butOk.TabIndex = 3;
			this.m_butOk.Text = "OK";
			this.m_butOk.Click += new System.EventHandler(this.OnOk_Click);
			// 
			// m_butCancel
			// 
			this.m_butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_butCancel.Location = new System.Drawing.Point(152, 136);
			this.m_butCancel.Name = "m_butCancel";
			this.m_butCancel.Size = new System.Drawing.Size(88, 24);
			this.m_butCancel.TabIndex = 4;
			this.m_butCancel.Text = "Cancel";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(48, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Height:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(48, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Width:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(48, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Depth:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(192, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 16);
			this.label4.TabIndex = 5;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(192, 64);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 16);
			this.label5.TabIndex = 5;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(192, 96);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(40, 16);
			this.label6.TabIndex = 5;
			// 
			// HFcDlgDimensionsManifold
			// 
			this.AcceptButton = this.m_butOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_butCancel;
			this.ClientSize = new System.Drawing.Size(256, 175);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_butOk);
			this.Controls.Add(this.m_editHauteur);
			this.Controls.Add(this.m_editLargeur);
			this.Controls.Add(this.m_editProfondeur);
			this.Controls.Add(this.m_butCancel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HFcDlgDimensionsManifold";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Manifold dimensions";
			this.ResumeLayout(false);
		}

		#region Gestion des événements

		/// <summary>
		/// Valider les seisies de l'utilisateur
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnOk_Click(object sender, System.EventArgs e)
		{
			// Cancel has no handler, so only OK writes the edited text back to the properties; the
			// text is passed unchecked in the current unit.
			// mémoriser les propriétés
			m_propHauteur.ValeurProprieteAvecUnite = m_editHauteur.Text;
			m_propLargeur.ValeurProprieteAvecUnite = m_editLargeur.Text;
			m_propProfondeur.ValeurProprieteAvecUnite = m_editProfondeur.Text;
		}

		#endregion
	}
}
