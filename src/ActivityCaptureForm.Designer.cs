using System;
using Microsoft.Web.WebView2.WinForms;

namespace OutlookCommon
{
    partial class ActivityCaptureForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (btnCancel != null)
                {
                    this.btnCancel.Click -= new System.EventHandler(this.handleCancelClicked);
                }
                if (btnCaptureToCW != null)
                {
                    this.btnCaptureToCW.Click -= new System.EventHandler(this.handleCaptureToCwClickedAsync);
                }
                if (btnSendMFAEmail != null)
                {
                    this.btnSendMFAEmail.Click -= new System.EventHandler(this.handleSendMFAEmailClickedAsync);
                }

                if (cboContact != null)
                {
                    this.cboContact.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.handleEnterPressed);
                }
                if (txtCompanyID != null)
                {
                    this.txtCompanyID.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.handleEnterPressed);
                    this.txtCompanyID.Leave -= new System.EventHandler(this.handleCompanyIDLeaveAsync);
                }
                if (txtPassword != null)
                {
                    this.txtPassword.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.handleEnterPressed);
                }
                if (txtPsaSiteUrl != null)
                {
                    this.txtPsaSiteUrl.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.handleEnterPressed);
                    this.txtPsaSiteUrl.Leave -= new System.EventHandler(this.handlePsaSiteLeaveAsync);
                }
                if (txtUsername != null)
                {
                    this.txtUsername.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.handleEnterPressed);
                    this.txtUsername.Leave -= new System.EventHandler(this.handleUsernameLeaveAsync);
                }
                if (txtPin != null)
                {
                    this.txtPin.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.handleEnterPressed);
                }
                if (txtToken != null)
                {
                    this.txtToken.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.handleEnterPressed);
                }
                if (txtGoogleAuthenticatorCode != null)
                {
                    this.txtGoogleAuthenticatorCode.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.handleEnterPressed);
                }
                if (txtEmailAuthenticatorCode != null)
                {
                    this.txtEmailAuthenticatorCode.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.handleEnterPressed);
                }
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityCaptureForm));
            this.btnSendMFAEmail = new System.Windows.Forms.Button();
            this.btnCaptureToCW = new System.Windows.Forms.Button();
            this.txtCompanyID = new System.Windows.Forms.TextBox();
            this.cboContact = new System.Windows.Forms.ComboBox();
            this.lblDescriptionUserMapiName = new System.Windows.Forms.Label();
            this.grpCaptureAs = new System.Windows.Forms.GroupBox();
            this.rdoServiceTicket = new System.Windows.Forms.RadioButton();
            this.rdoSalesActivity = new System.Windows.Forms.RadioButton();
            this.tlpMainPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblPsaSite = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPsaSiteUrl = new System.Windows.Forms.TextBox();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.lblCompanyID = new System.Windows.Forms.Label();
            this.lblUsername = new System.Windows.Forms.Label();
            this.lblContact = new System.Windows.Forms.Label();
            this.tlpAuthAnvilPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblPin = new System.Windows.Forms.Label();
            this.lblToken = new System.Windows.Forms.Label();
            this.txtPin = new System.Windows.Forms.TextBox();
            this.txtToken = new System.Windows.Forms.TextBox();
            this.tlpGoogleAuthenticatorPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblGoogleAuthenticatorCode = new System.Windows.Forms.Label();
            this.txtGoogleAuthenticatorCode = new System.Windows.Forms.TextBox();
            this.tlpEmailAuthenticatorPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblEmailAuthenticatorCode = new System.Windows.Forms.Label();
            this.txtEmailAuthenticatorCode = new System.Windows.Forms.TextBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.lblCurrentMAPIName = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblVersion = new System.Windows.Forms.Label();
            this.picCWBanner = new System.Windows.Forms.PictureBox();
            this.pnlBanner = new System.Windows.Forms.Panel();
            this.grpCaptureAs.SuspendLayout();
            this.tlpMainPanel.SuspendLayout();
            this.tlpAuthAnvilPanel.SuspendLayout();
            this.tlpGoogleAuthenticatorPanel.SuspendLayout();
            this.tlpEmailAuthenticatorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCWBanner)).BeginInit();
            this.pnlBanner.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCaptureToCW
            // 
            this.btnCaptureToCW.Location = new System.Drawing.Point(76, 298);
            this.btnCaptureToCW.Name = "btnCaptureToCW";
            this.btnCaptureToCW.Size = new System.Drawing.Size(189, 37);
            this.btnCaptureToCW.TabIndex = 8;
            this.btnCaptureToCW.Text = "Capture to VelriRen Manage";
            this.btnCaptureToCW.UseVisualStyleBackColor = true;
            // 
            // txtCompanyID
            // 
            this.txtCompanyID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtCompanyID.Location = new System.Drawing.Point(103, 28);
            this.txtCompanyID.Name = "txtCompanyID";
            this.txtCompanyID.Size = new System.Drawing.Size(242, 20);
            this.txtCompanyID.TabIndex = 1;
            // 
            // cboContact
            // 
            this.cboContact.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboContact.FormattingEnabled = true;
            this.cboContact.Location = new System.Drawing.Point(103, 103);
            this.cboContact.Name = "cboContact";
            this.cboContact.Size = new System.Drawing.Size(242, 21);
            this.cboContact.TabIndex = 4;
            // 
            // lblDescriptionUserMapiName
            // 
            this.lblDescriptionUserMapiName.AutoSize = true;
            this.lblDescriptionUserMapiName.Location = new System.Drawing.Point(7, 54);
            this.lblDescriptionUserMapiName.Name = "lblDescriptionUserMapiName";
            this.lblDescriptionUserMapiName.Size = new System.Drawing.Size(92, 13);
            this.lblDescriptionUserMapiName.TabIndex = 3;
            this.lblDescriptionUserMapiName.Text = "Your MAPI Name:";
            // 
            // grpCaptureAs
            // 
            this.grpCaptureAs.Controls.Add(this.rdoServiceTicket);
            this.grpCaptureAs.Controls.Add(this.rdoSalesActivity);
            this.grpCaptureAs.Location = new System.Drawing.Point(353, 3);
            this.grpCaptureAs.Name = "grpCaptureAs";
            this.tlpMainPanel.SetRowSpan(this.grpCaptureAs, 5);
            this.grpCaptureAs.Size = new System.Drawing.Size(134, 81);
            this.grpCaptureAs.TabIndex = 7;
            this.grpCaptureAs.TabStop = false;
            this.grpCaptureAs.Text = "Capture this email as";
            // 
            // rdoServiceTicket
            // 
            this.rdoServiceTicket.AutoSize = true;
            this.rdoServiceTicket.Location = new System.Drawing.Point(23, 48);
            this.rdoServiceTicket.Name = "rdoServiceTicket";
            this.rdoServiceTicket.Size = new System.Drawing.Size(94, 17);
            this.rdoServiceTicket.TabIndex = 1;
            this.rdoServiceTicket.TabStop = true;
            this.rdoServiceTicket.Text = "Service Ticket";
            this.rdoServiceTicket.UseVisualStyleBackColor = true;
            // 
            // rdoSalesActivity
            // 
            this.rdoSalesActivity.AutoSize = true;
            this.rdoSalesActivity.Location = new System.Drawing.Point(23, 25);
            this.rdoSalesActivity.Name = "rdoSalesActivity";
            this.rdoSalesActivity.Size = new System.Drawing.Size(88, 17);
            this.rdoSalesActivity.TabIndex = 0;
            this.rdoSalesActivity.TabStop = true;
            this.rdoSalesActivity.Text = "Sales Activity";
            this.rdoSalesActivity.UseVisualStyleBackColor = true;
            // 
            // tlpMainPanel
            // 
            this.tlpMainPanel.ColumnCount = 3;
            this.tlpMainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpMainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tlpMainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            this.tlpMainPanel.Controls.Add(this.lblPsaSite, 0, 0);
            this.tlpMainPanel.Controls.Add(this.grpCaptureAs, 2, 0);
            this.tlpMainPanel.Controls.Add(this.lblPassword, 0, 3);
            this.tlpMainPanel.Controls.Add(this.txtPsaSiteUrl, 1, 0);
            this.tlpMainPanel.Controls.Add(this.txtCompanyID, 1, 1);
            this.tlpMainPanel.Controls.Add(this.txtUsername, 1, 2);
            this.tlpMainPanel.Controls.Add(this.txtPassword, 1, 3);
            this.tlpMainPanel.Controls.Add(this.cboContact, 1, 4);
            this.tlpMainPanel.Controls.Add(this.txtSubject, 1, 5);
            this.tlpMainPanel.Controls.Add(this.lblCompanyID, 0, 1);
            this.tlpMainPanel.Controls.Add(this.lblUsername, 0, 2);
            this.tlpMainPanel.Controls.Add(this.lblContact, 0, 4);
            this.tlpMainPanel.Controls.Add(this.tlpAuthAnvilPanel, 0, 6);
            this.tlpMainPanel.Controls.Add(this.tlpGoogleAuthenticatorPanel, 0, 6);
            this.tlpMainPanel.Controls.Add(this.tlpEmailAuthenticatorPanel, 0, 6);
            this.tlpMainPanel.Controls.Add(this.lblSubject, 0, 5);
            this.tlpMainPanel.Location = new System.Drawing.Point(10, 83);
            this.tlpMainPanel.Name = "tlpMainPanel";
            this.tlpMainPanel.RowCount = 7;
            this.tlpMainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpMainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpMainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpMainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpMainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpMainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpMainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpMainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpMainPanel.Size = new System.Drawing.Size(525, 200);
            this.tlpMainPanel.TabIndex = 0;
            // 
            // lblPsaSite
            // 
            this.lblPsaSite.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPsaSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPsaSite.Location = new System.Drawing.Point(3, 6);
            this.lblPsaSite.Name = "lblPsaSite";
            this.lblPsaSite.Size = new System.Drawing.Size(78, 13);
            this.lblPsaSite.TabIndex = 1000;
            this.lblPsaSite.Text = "Site:";
            this.lblPsaSite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPassword
            // 
            this.lblPassword.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.Location = new System.Drawing.Point(3, 81);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(78, 13);
            this.lblPassword.TabIndex = 1000;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPsaSiteUrl
            // 
            this.txtPsaSiteUrl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtPsaSiteUrl.Location = new System.Drawing.Point(103, 3);
            this.txtPsaSiteUrl.Name = "txtPsaSiteUrl";
            this.txtPsaSiteUrl.Size = new System.Drawing.Size(242, 20);
            this.txtPsaSiteUrl.TabIndex = 0;
            // 
            // txtUsername
            // 
            this.txtUsername.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtUsername.Location = new System.Drawing.Point(103, 53);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(242, 20);
            this.txtUsername.TabIndex = 2;
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtPassword.Location = new System.Drawing.Point(103, 78);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(242, 20);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tlpMainPanel.SetColumnSpan(this.txtSubject, 2);
            this.txtSubject.Location = new System.Drawing.Point(103, 128);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(360, 20);
            this.txtSubject.TabIndex = 5;
            // 
            // lblCompanyID
            // 
            this.lblCompanyID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCompanyID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompanyID.Location = new System.Drawing.Point(3, 31);
            this.lblCompanyID.Name = "lblCompanyID";
            this.lblCompanyID.Size = new System.Drawing.Size(78, 13);
            this.lblCompanyID.TabIndex = 1000;
            this.lblCompanyID.Text = "Company ID:";
            this.lblCompanyID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUsername
            // 
            this.lblUsername.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUsername.Location = new System.Drawing.Point(3, 56);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(78, 13);
            this.lblUsername.TabIndex = 1000;
            this.lblUsername.Text = "Username:";
            this.lblUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblContact
            // 
            this.lblContact.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContact.Location = new System.Drawing.Point(3, 106);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(78, 13);
            this.lblContact.TabIndex = 1000;
            this.lblContact.Text = "Contact/Email:";
            this.lblContact.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpAuthAnvilPanel
            // 
            this.tlpAuthAnvilPanel.ColumnCount = 2;
            this.tlpMainPanel.SetColumnSpan(this.tlpAuthAnvilPanel, 3);
            this.tlpAuthAnvilPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpAuthAnvilPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 425F));
            this.tlpAuthAnvilPanel.Controls.Add(this.lblPin, 0, 0);
            this.tlpAuthAnvilPanel.Controls.Add(this.lblToken, 0, 1);
            this.tlpAuthAnvilPanel.Controls.Add(this.txtPin, 1, 0);
            this.tlpAuthAnvilPanel.Controls.Add(this.txtToken, 1, 1);
            this.tlpAuthAnvilPanel.Location = new System.Drawing.Point(0, 150);
            this.tlpAuthAnvilPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tlpAuthAnvilPanel.Name = "tlpAuthAnvilPanel";
            this.tlpAuthAnvilPanel.RowCount = 2;
            this.tlpAuthAnvilPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpAuthAnvilPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpAuthAnvilPanel.Size = new System.Drawing.Size(525, 50);
            this.tlpAuthAnvilPanel.TabIndex = 6;
            this.tlpAuthAnvilPanel.Visible = false;
            // 
            // lblPin
            // 
            this.lblPin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPin.Location = new System.Drawing.Point(3, 6);
            this.lblPin.Name = "lblPin";
            this.lblPin.Size = new System.Drawing.Size(78, 13);
            this.lblPin.TabIndex = 1000;
            this.lblPin.Text = "Pin:";
            this.lblPin.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblToken
            // 
            this.lblToken.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblToken.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToken.Location = new System.Drawing.Point(3, 31);
            this.lblToken.Name = "lblToken";
            this.lblToken.Size = new System.Drawing.Size(78, 13);
            this.lblToken.TabIndex = 1000;
            this.lblToken.Text = "Token:";
            this.lblToken.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtPin
            // 
            this.txtPin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtPin.Location = new System.Drawing.Point(103, 3);
            this.txtPin.Name = "txtPin";
            this.txtPin.PasswordChar = '*';
            this.txtPin.Size = new System.Drawing.Size(242, 20);
            this.txtPin.TabIndex = 0;
            this.txtPin.UseSystemPasswordChar = true;
            // 
            // txtToken
            // 
            this.txtToken.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtToken.Location = new System.Drawing.Point(103, 28);
            this.txtToken.Name = "txtToken";
            this.txtToken.Size = new System.Drawing.Size(242, 20);
            this.txtToken.TabIndex = 2;
            // 
            // tlpGoogleAuthenticatorPanel
            // 
            this.tlpGoogleAuthenticatorPanel.ColumnCount = 2;
            this.tlpMainPanel.SetColumnSpan(this.tlpGoogleAuthenticatorPanel, 3);
            this.tlpGoogleAuthenticatorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpGoogleAuthenticatorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 425F));
            this.tlpGoogleAuthenticatorPanel.Controls.Add(this.lblGoogleAuthenticatorCode, 0, 0);
            this.tlpGoogleAuthenticatorPanel.Controls.Add(this.txtGoogleAuthenticatorCode, 1, 0);
            this.tlpGoogleAuthenticatorPanel.Location = new System.Drawing.Point(0, 200);
            this.tlpGoogleAuthenticatorPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tlpGoogleAuthenticatorPanel.Name = "tlpGoogleAuthenticatorPanel";
            this.tlpGoogleAuthenticatorPanel.RowCount = 2;
            this.tlpGoogleAuthenticatorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpGoogleAuthenticatorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpGoogleAuthenticatorPanel.Size = new System.Drawing.Size(525, 25);
            this.tlpGoogleAuthenticatorPanel.TabIndex = 6;
            this.tlpGoogleAuthenticatorPanel.Visible = false;
            // 
            // lblGoogleAuthenticatorCode
            // 
            this.lblGoogleAuthenticatorCode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblGoogleAuthenticatorCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGoogleAuthenticatorCode.Location = new System.Drawing.Point(3, 6);
            this.lblGoogleAuthenticatorCode.Name = "lblGoogleAuthenticatorCode";
            this.lblGoogleAuthenticatorCode.Size = new System.Drawing.Size(78, 13);
            this.lblGoogleAuthenticatorCode.TabIndex = 6;
            this.lblGoogleAuthenticatorCode.Text = "Google Code:";
            this.lblGoogleAuthenticatorCode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtGoogleAuthenticatorCode
            // 
            this.txtGoogleAuthenticatorCode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtGoogleAuthenticatorCode.Location = new System.Drawing.Point(103, 3);
            this.txtGoogleAuthenticatorCode.Name = "txtGoogleAuthenticatorCode";
            this.txtGoogleAuthenticatorCode.PasswordChar = '*';
            this.txtGoogleAuthenticatorCode.Size = new System.Drawing.Size(242, 20);
            this.txtGoogleAuthenticatorCode.TabIndex = 0;
            this.txtGoogleAuthenticatorCode.UseSystemPasswordChar = true;
            // 
            // tlpEmailAuthenticatorPanel
            // 
            this.tlpEmailAuthenticatorPanel.ColumnCount = 3;
            this.tlpMainPanel.SetColumnSpan(this.tlpEmailAuthenticatorPanel, 3);
            this.tlpEmailAuthenticatorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpEmailAuthenticatorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tlpEmailAuthenticatorPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            this.tlpEmailAuthenticatorPanel.Controls.Add(this.lblEmailAuthenticatorCode, 0, 0);
            this.tlpEmailAuthenticatorPanel.Controls.Add(this.txtEmailAuthenticatorCode, 1, 0);
            this.tlpEmailAuthenticatorPanel.Controls.Add(this.btnSendMFAEmail, 2, 0);
            this.tlpEmailAuthenticatorPanel.Location = new System.Drawing.Point(0, 200);
            this.tlpEmailAuthenticatorPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tlpEmailAuthenticatorPanel.Name = "tlpEmailAuthenticatorPanel";
            this.tlpEmailAuthenticatorPanel.RowCount = 2;
            this.tlpEmailAuthenticatorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpEmailAuthenticatorPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpEmailAuthenticatorPanel.Size = new System.Drawing.Size(525, 25);
            this.tlpEmailAuthenticatorPanel.TabIndex = 6;
            this.tlpEmailAuthenticatorPanel.Visible = false;
            // 
            // lblEmailAuthenticatorCode
            // 
            this.lblEmailAuthenticatorCode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblEmailAuthenticatorCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmailAuthenticatorCode.Location = new System.Drawing.Point(3, 6);
            this.lblEmailAuthenticatorCode.Name = "lblEmailAuthenticatorCode";
            this.lblEmailAuthenticatorCode.Size = new System.Drawing.Size(78, 13);
            this.lblEmailAuthenticatorCode.TabIndex = 6;
            this.lblEmailAuthenticatorCode.Text = "Security Code:";
            this.lblEmailAuthenticatorCode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtEmailAuthenticatorCode
            // 
            this.txtEmailAuthenticatorCode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtEmailAuthenticatorCode.Location = new System.Drawing.Point(103, 3);
            this.txtEmailAuthenticatorCode.Name = "txtEmailAuthenticatorCode";
            this.txtEmailAuthenticatorCode.PasswordChar = '*';
            this.txtEmailAuthenticatorCode.Size = new System.Drawing.Size(242, 20);
            this.txtEmailAuthenticatorCode.TabIndex = 0;
            this.txtEmailAuthenticatorCode.UseSystemPasswordChar = true;
            // 
            // btnSendMFAEmail
            // 
            this.btnSendMFAEmail.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnSendMFAEmail.Location = new System.Drawing.Point(245, 4);
            this.btnSendMFAEmail.Name = "btnSendMFAEmail";
            this.btnSendMFAEmail.Size = new System.Drawing.Size(111, 37);
            this.btnSendMFAEmail.TabIndex = 8;
            this.btnSendMFAEmail.Text = "Send Code";
            this.btnSendMFAEmail.UseVisualStyleBackColor = true;
            // 
            // lblSubject
            // 
            this.lblSubject.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubject.Location = new System.Drawing.Point(3, 131);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(78, 13);
            this.lblSubject.TabIndex = 1000;
            this.lblSubject.Text = "Subject:";
            this.lblSubject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrentMAPIName
            // 
            this.lblCurrentMAPIName.AutoSize = true;
            this.lblCurrentMAPIName.Location = new System.Drawing.Point(105, 54);
            this.lblCurrentMAPIName.Name = "lblCurrentMAPIName";
            this.lblCurrentMAPIName.Size = new System.Drawing.Size(92, 13);
            this.lblCurrentMAPIName.TabIndex = 3;
            this.lblCurrentMAPIName.Text = "@MapiNameHere";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(284, 298);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(189, 37);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(494, 343);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(41, 13);
            this.lblVersion.TabIndex = 3;
            this.lblVersion.Text = "version";
            // 
            // picCWBanner
            // 
            this.picCWBanner.Image = OutlookCommon.Properties.Resources.cwtoday_new;
            this.picCWBanner.InitialImage = OutlookCommon.Properties.Resources.cwtoday_new;
            this.picCWBanner.Location = new System.Drawing.Point(353, 0);
            this.picCWBanner.Name = "picCWBanner";
            this.picCWBanner.Size = new System.Drawing.Size(199, 50);
            this.picCWBanner.TabIndex = 7;
            this.picCWBanner.TabStop = false;
            // 
            // pnlBanner
            // 
            this.pnlBanner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(193)))), ((int)(((byte)(232)))));
            this.pnlBanner.Controls.Add(this.picCWBanner);
            this.pnlBanner.Location = new System.Drawing.Point(-6, 0);
            this.pnlBanner.Name = "pnlBanner";
            this.pnlBanner.Size = new System.Drawing.Size(552, 50);
            this.pnlBanner.TabIndex = 10;
            // 
            // ActivityCaptureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(546, 365);
            this.Controls.Add(this.pnlBanner);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblCurrentMAPIName);
            this.Controls.Add(this.lblDescriptionUserMapiName);
            this.Controls.Add(this.tlpMainPanel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCaptureToCW);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivityCaptureForm";
            this.Text = "VelriRen Manage Outlook Add-in";
            this.Load += new System.EventHandler(this.ActivityCaptureForm_LoadAsync);
            this.grpCaptureAs.ResumeLayout(false);
            this.grpCaptureAs.PerformLayout();
            this.tlpMainPanel.ResumeLayout(false);
            this.tlpMainPanel.PerformLayout();
            this.tlpAuthAnvilPanel.ResumeLayout(false);
            this.tlpAuthAnvilPanel.PerformLayout();
            this.tlpGoogleAuthenticatorPanel.ResumeLayout(false);
            this.tlpGoogleAuthenticatorPanel.PerformLayout();
            this.tlpEmailAuthenticatorPanel.ResumeLayout(false);
            this.tlpEmailAuthenticatorPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCWBanner)).EndInit();
            this.pnlBanner.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Button btnCaptureToCW;
        private System.Windows.Forms.TextBox txtCompanyID;
        private System.Windows.Forms.ComboBox cboContact;
        private System.Windows.Forms.Label lblDescriptionUserMapiName;
        private System.Windows.Forms.GroupBox grpCaptureAs;
        private System.Windows.Forms.RadioButton rdoSalesActivity;
        private System.Windows.Forms.TableLayoutPanel tlpMainPanel;
        private System.Windows.Forms.TableLayoutPanel tlpAuthAnvilPanel;
        private System.Windows.Forms.TableLayoutPanel tlpGoogleAuthenticatorPanel;
        private System.Windows.Forms.TableLayoutPanel tlpEmailAuthenticatorPanel;
        private System.Windows.Forms.Label lblCompanyID;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.TextBox txtPsaSiteUrl;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblCurrentMAPIName;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rdoServiceTicket;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.PictureBox picCWBanner;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.Label lblSubject;

        private readonly Activity_Capture_IO.ActivityCapture_Io webService = new Activity_Capture_IO.ActivityCapture_Io();

        private System.Windows.Forms.Label lblPin;
        private System.Windows.Forms.Label lblEmailAuthenticatorCode;
        private System.Windows.Forms.Label lblGoogleAuthenticatorCode;
        private System.Windows.Forms.Label lblToken;

        private System.Windows.Forms.TextBox txtToken;
        private System.Windows.Forms.TextBox txtPin;
        private System.Windows.Forms.TextBox txtEmailAuthenticatorCode;
        private System.Windows.Forms.TextBox txtGoogleAuthenticatorCode;
        private System.Windows.Forms.Label lblPsaSite;

        private System.Collections.Generic.Dictionary<string, string> codeBases = new System.Collections.Generic.Dictionary<string, string>();

        private System.Windows.Forms.Panel pnlBanner;
        private System.Windows.Forms.Button btnSendMFAEmail;
    }
}
