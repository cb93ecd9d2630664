/*
 * Hosts an SMS add-in inside Excel through Add-in Express. InitializeComponent builds a floating
 * toolbar, a popup on the worksheet menu bar, a cell context menu, a ribbon tab and a ribbon
 * context menu, and wires each control to a click handler. Each click handler either opens a form
 * directly or calls one of the helpers: ComposeSMS, ComposeSMSWithRange, Balance, ChangePassword,
 * Login or WebApplicaton. When Properties.Settings.Default.SMSProfileID is null or empty, the
 * account helpers first show the settings form through Login, and they open the requested form
 * only if that dialog returns OK. The settings and balance forms are cached in fields and reused,
 * while the compose form is rebuilt on every call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.MSO;
using ExcelSMS.Forms;


namespace ExcelSMS2015 {
    /// <summary>
    /// The ProgId and Guid identify this class to COM when AddinRegister runs, so changing either
    /// registers it as a different component.
    /// </summary>
    [ProgId("ExcelSMS2015.AddinModule")]
    [Guid("6CDE477E-B2A7-4A82-95B2-FC323967D142")]
    public class AddinModule : ADXAddinModule {
        /// <summary>
        /// Owns every designer-built control and both image lists. Dispose releases them through
        /// it, and GetContainer creates it on demand if it is still null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ADXCommandBar adxCommandBar1;
        private ADXCommandBarButton btnSendSMS;
        private ADXCommandBarButton btnChangePassword;
        private ADXCommandBarButton btnCheckBalance;
        private ADXCommandBarButton btnSettings;
        private ADXCommandBarButton btnGenerateNumbers;
        private ADXCommandBarButton btnSupport;
        private ADXCommandBarButton btnAboutUs;
        private ADXCommandBar adxCommandBar2;
        private ADXCommandBarPopup adxCommandBarPopup1;
        private ADXCommandBarButton mnuSendSMS;
        private ADXCommandBarButton mnuCheckBalance;
        private ADXCommandBarButton mnuChangePassword;
        private ADXCommandBarButton mnuSettings;
        private ADXCommandBarButton mnuGenerateNumbers;
        private ADXCommandBarButton mnuHome;
        private ADXCommandBarButton mnuAbout;
        private ADXExcelAppEvents adxExcelEvents;
        /// <summary>
        /// Holds the small images for the command bar controls and the ribbon context button. Each
        /// control's Image value is a position in this list, in the order the keys are set in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ImageList NewImages;
        private ADXContextMenu ExcelCommandBarContextMenu;
        private ADXCommandBarButton cmdContextSendSMS;
        private ADXRibbonTab adxRibbonTab1;
        private ADXRibbonGroup adxRibbonGroup1;
        private ADXRibbonButton tabSendSMS;
        private ADXRibbonGroup adxRibbonGroup2;
        private ADXRibbonButton tabCheckBalance;
        private ADXRibbonButton tabChangePassword;
        private ADXRibbonButton tabGenerateNumbers;
        private ADXRibbonGroup adxRibbonGroup3;
        private ADXRibbonButton tabSettings;
        private ADXRibbonGroup adxRibbonGroup4;
        private ADXRibbonButton tabSupport;
        private ADXRibbonButton tabAbout;
        /// <summary>
        /// Holds the large images for the ribbon tab buttons. For example, tabSendSMS uses index 7,
        /// the "sms.png" entry.
        /// </summary>
        private System.Windows.Forms.ImageList imageList64;
        private ADXRibbonContextMenu ExcelRibbonContextMenu;
        private ADXRibbonButton ribbonContextSendSMS;

        /// <summary>
        /// Visual styles are turned on before any control is built, so the WinForms dialogs opened
        /// later draw with themed rendering.
        /// </summary>
        public AddinModule() {
            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeComponent();
        }

        /// <summary>
        /// The container is released only on an explicit Dispose call, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// First creates every control with components as its container, then sets each control's
        /// caption, tag, image index and click handler. Command bars, the popup and ribbon groups
        /// receive their children through Controls.Add in display order. For example, btnSendSMS
        /// uses Image 1 of NewImages, the "Send (Email) Add16.png" entry. mnuGenerateNumbers is
        /// made invisible, so the menu-bar popup hides that item while the toolbar and ribbon keep
        /// theirs. The method ends by naming the add-in, limiting it to Excel and hooking
        /// AddinInitialize.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            adxCommandBar1 = new ADXCommandBar(components);
            btnSendSMS = new ADXCommandBarButton(components);
            NewImages = new System.Windows.Forms.ImageList(components);
            btnChangePassword = new ADXCommandBarButton(components);
            btnCheckBalance = new ADXCommandBarButton(components);
            btnSettings = new ADXCommandBarButton(components);
            btnGenerateNumbers = new ADXCommandBarButton(components);
            btnSupport = new ADXCommandBarButton(components);
            btnAboutUs = new ADXCommandBarButton(components);
            adxCommandBar2 = new ADXCommandBar(components);
            adxCommandBarPopup1 = new ADXCommandBarPopup(components);
            mnuSendSMS = new ADXCommandBarButton(components);
            mnuCheckBalance = new ADXCommandBarButton(components);
            mnuChangePassword = new ADXCommandBarButton(components);
            mnuSettings = new ADXCommandBarButton(components);
            mnuGenerateNumbers = new ADXCommandBarButton(components);
            mnuHome = new ADXCommandBarButton(components);
            mnuAbout = new ADXCommandBarButton(components);
            adxExcelEvents = new ADXExcelAppEvents(components);
            ExcelCommandBarContextMenu = new ADXContextMenu(components);
            cmdContextSendSMS = new ADXCommandBarButton(components);
            adxRibbonTab1 = new ADXRibbonTab(components);
            adxRibbonGroup1 = new ADXRibbonGroup(components);
            tabSendSMS = new ADXRibbonButton(components);
            imageList64 = new System.Windows.Forms.ImageList(components);
            adxRibbonGroup2 = new ADXRibbonGroup(components);
            tabCheckBalance = new ADXRibbonButton(components);
            tabChangePassword = new ADXRibbonButton(components);
            tabGenerateNumbers = new ADXRibbonButton(components);
            adxRibbonGroup3 = new ADXRibbonGroup(components);
            tabSettings = new ADXRibbonButton(components);
            adxRibbonGroup4 = new ADXRibbonGroup(components);
            tabSupport = new ADXRibbonButton(components);
            tabAbout = new ADXRibbonButton(components);
            ExcelRibbonContextMenu = new ADXRibbonContextMenu(components);
            ribbonContextSendSMS = new ADXRibbonButton(components);
            // 
            // adxCommandBar1
            // 
            adxCommandBar1.CommandBarName = "perfectxlsms";
            adxCommandBar1.CommandBarTag = "7aa3ca42-d7b0-4395-a01e-a0a8e842702e";
            adxCommandBar1.Controls.Add(btnSendSMS);
            adxCommandBar1.Controls.Add(btnChangePassword);
            adxCommandBar1.Controls.Add(btnCheckBalance);
            adxCommandBar1.Controls.Add(btnSettings);
            adxCommandBar1.Controls.Add(btnGenerateNumbers);
            adxCommandBar1.Controls.Add(btnSupport);
            adxCommandBar1.Controls.Add(btnAboutUs);
            adxCommandBar1.Position = ADXMsoBarPosition.adxMsoBarFloating;
            adxCommandBar1.SupportedApps = ADXOfficeHostApp.ohaExcel;
            adxCommandBar1.UpdateCounter = 53;
            // 
            // btnSendSMS
            // 
            btnSendSMS.BeginGroup = true;
            btnSendSMS.Caption = "&Send SMS";
            btnSendSMS.ControlTag = "6b638946-6ab3-4f32-9f8d-bb00d33e4b76";
            btnSendSMS.Image = 1;
            btnSendSMS.ImageList = NewImages;
            btnSendSMS.ImageTransparentColor = System.Drawing.Color.Transparent;
            btnSendSMS.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            btnSendSMS.TooltipText = "Send SMS from current worksheet.";
            btnSendSMS.UpdateCounter = 25;
            btnSendSMS.Click += new ADXClick_EventHandler(btnSendSMS_Click);
            // 
            // NewImages
            // 
            NewImages.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("NewImages.ImageStream");
            NewImages.TransparentColor = System.Drawing.Color.Transparent;
            NewImages.Images.SetKeyName(0, "USDollar16.png");
            NewImages.Images.SetKeyName(1, "Send (Email) Add16.png");
            NewImages.Images.SetKeyName(2, "Settings16.png");
            NewImages.Images.SetKeyName(3, "Help16.png");
            NewImages.Images.SetKeyName(4, "USDollar16.png");
            NewImages.Images.SetKeyName(5, "WindowMasterDetail16.png");
            NewImages.Images.SetKeyName(6, "DatabaseSelectAll16.png");
            NewImages.Images.SetKeyName(7, "OK16.png");
            NewImages.Images.SetKeyName(8, "DatabaseSelectAll16.png");
            NewImages.Images.SetKeyName(9, "WindowMasterDetail16.png");
            NewImages.Images.SetKeyName(10, "Security16.png");
            NewImages.Images.SetKeyName(11, "Home Link16.png");
            NewImages.Images.SetKeyName(12, "about.png");
            NewImages.Images.SetKeyName(13, "change pwd.png");
            NewImages.Images.SetKeyName(14, "check balance.png");
            NewImages.Images.SetKeyName(15, "generate numbers.png");
            NewImages.Images.SetKeyName(16, "reports.png");
            NewImages.Images.SetKeyName(17, "schedule.png");
            NewImages.Images.SetKeyName(18, "Select Server.png");
            NewImages.Images.SetKeyName(19, "Send SMS.png");
            NewImages.Images.SetKeyName(20, "Settings.png");
            NewImages.Images.SetKeyName(21, "support.png");
            NewImages.Images.SetKeyName(22, "check balance.png");
            NewImages.Images.SetKeyName(23, "sms.png");
            // 
            // btnChangePassword
            // 
            btnChangePassword.BeginGroup = true;
            btnChangePassword.Caption = "Change &Password";
            btnChangePassword.ControlTag = "1b19ffff-fa90-42b3-9dc4-4b93f780bd40";
            btnChangePassword.Image = 10;
            btnChangePassword.ImageList = NewImages;
            btnChangePassword.ImageTransparentColor = System.Drawing.Color.White;
            btnChangePassword.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            btnChangePassword.TooltipText = "Change you account password.";
            btnChangePassword.UpdateCounter = 37;
            btnChangePassword.Click += new ADXClick_EventHandler(btnChangePassword_Click);
            // 
            // btnCheckBalance
            // 
            btnCheckBalance.BeginGroup = true;
            btnCheckBalance.Caption = "&Check Balance";
            btnCheckBalance.ControlTag = "6382b5d0-9155-48fe-92f3-b6e30b3c7b0e";
            btnCheckBalance.Image = 7;
            btnCheckBalance.ImageList = NewImages;
            btnCheckBalance.ImageTransparentColor = System.Drawing.Color.White;
            btnCheckBalance.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            btnCheckBalance.TooltipText = "Check your credit balance.";
            btnCheckBalance.UpdateCounter = 42;
            btnCheckBalance.Click += new ADXClick_EventHandler(btnCheckBalance_Click);
            // 
            // btnSettings
            // 
            btnSettings.BeginGroup = true;
            btnSettings.Caption = "S&ettings";
            btnSettings.ControlTag = "82e9fee6-c987-4ad9-bc1d-9d005510fc0f";
            btnSettings.Image = 2;
            btnSettings.ImageList = NewImages;
            btnSettings.ImageTransparentColor = System.Drawing.Color.Transparent;
            btnSettings.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            btnSettings.TooltipText = "Change Add-In settings";
            btnSettings.UpdateCounter = 30;
            btnSettings.Click += new ADXClick_EventHandler(btnSettings_Click);
            // 
            // btnGenerateNumbers
            // 
            btnGenerateNumbers.Caption = "&Generate Numbers";
            btnGenerateNumbers.ControlTag = "b87bfc36-970e-485b-91eb-8fd2b0ce55ec";
            btnGenerateNumbers.Image = 4;
            btnGenerateNumbers.ImageList = NewImages;
            btnGenerateNumbers.ImageTransparentColor = System.Drawing.Color.Transparent;
            btnGenerateNumbers.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            btnGenerateNumbers.UpdateCounter = 32;
            btnGenerateNumbers.Click += new ADXClick_EventHandler(btnGenerateNumbers_Click);
            // 
            // btnSupport
            // 
            btnSupport.Caption = "&Support";
            btnSupport.ControlTag = "3f8eafe9-565a-465d-9231-f116295a66ad";
            btnSupport.Image = 11;
            btnSupport.ImageList = NewImages;
            btnSupport.ImageTransparentColor = System.Drawing.Color.Transparent;
            btnSupport.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            btnSupport.TooltipText = "Goto www.www.textgateway.example";
            btnSupport.UpdateCounter = 32;
            btnSupport.Click += new ADXClick_EventHandler(btnSupport_Click);
            // 
            // btnAboutUs
            // 
            btnAboutUs.Caption = "&About Us";
            btnAboutUs.ControlTag = "f2ef6063-251b-4015-aae1-8e23a33e933f";
            btnAboutUs.Image = 3;
            btnAboutUs.ImageList = NewImages;
            btnAboutUs.ImageTransparentColor = System.Drawing.Color.Transparent;
            btnAboutUs.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            btnAboutUs.UpdateCounter = 20;
            btnAboutUs.Click += new ADXClick_EventHandler(btnAboutUs_Click);
            // 
            // adxCommandBar2
            // 
            adxCommandBar2.CommandBarName = "Worksheet Menu Bar";
            adxCommandBar2.CommandBarTag = "2fd7a2b9-8e82-43ec-862c-d3e370382668";
            adxCommandBar2.Controls.Add(adxCommandBarPopup1);
            adxCommandBar2.Position = ADXMsoBarPosition.adxMsoBarFloating;
            adxCommandBar2.SupportedApps = ADXOfficeHostApp.ohaExcel;
            adxCommandBar2.UpdateCounter = 31;
            // 
            // adxCommandBarPopup1
            // 
            adxCommandBarPopup1.BeforeID = 30010;
            adxCommandBarPopup1.Caption = "&Perfect XL SMS";
            adxCommandBarPopup1.Controls.Add(mnuSendSMS);
            adxCommandBarPopup1.Controls.Add(mnuCheckBalance);
            adxCommandBarPopup1.Controls.Add(mnuChangePassword);
            adxCommandBarPopup1.Controls.Add(mnuSettings);
            adxCommandBarPopup1.Controls.Add(mnuGenerateNumbers);
            adxCommandBarPopup1.Controls.Add(mnuHome);
            adxCommandBarPopup1.Controls.Add(mnuAbout);
            adxCommandBarPopup1.ControlTag = "c1b779e5-ef0f-449a-9ebf-aabb750c4805";
            adxCommandBarPopup1.UpdateCounter = 31;
            // 
            // mnuSendSMS
            // 
            mnuSendSMS.BeginGroup = true;
            mnuSendSMS.Caption = "&Send SMS";
            mnuSendSMS.ControlTag = "0ba75d6c-498f-48e9-96e9-c2ceade06098";
            mnuSendSMS.Image = 1;
            mnuSendSMS.ImageList = NewImages;
            mnuSendSMS.ImageTransparentColor = System.Drawing.Color.Transparent;
            mnuSendSMS.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            mnuSendSMS.UpdateCounter = 24;
            mnuSendSMS.Click += new ADXClick_EventHandler(mnuSendSMS_Click);
            // 
            // mnuCheckBalance
            // 
            mnuCheckBalance.Caption = "&Check Balance";
            mnuCheckBalance.ControlTag = "6c094986-13f8-4037-be47-1c03facbf0ce";
            mnuCheckBalance.Image = 7;
            mnuCheckBalance.ImageList = NewImages;
            mnuCheckBalance.ImageTransparentColor = System.Drawing.Color.Transparent;
            mnuCheckBalance.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            mnuCheckBalance.UpdateCounter = 34;
            mnuCheckBalance.Click += new ADXClick_EventHandler(mnuCheckBalance_Click);
            // 
            // mnuChangePassword
            // 
            mnuChangePassword.BeginGroup = true;
            mnuChangePassword.Caption = "Change &Password";
            mnuChangePassword.ControlTag = "b3b29443-04f7-4234-b496-87f7e410d7eb";
            mnuChangePassword.Image = 10;
            mnuChangePassword.ImageList = NewImages;
            mnuChangePassword.ImageTransparentColor = System.Drawing.Color.Transparent;
            mnuChangePassword.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            mnuChangePassword.UpdateCounter = 37;
            mnuChangePassword.Click += new ADXClick_EventHandler(mnuChangePassword_Click);
            // 
            // mnuSettings
            // 
            mnuSettings.Caption = "S&ettings";
            mnuSettings.ControlTag = "77751a3e-f38b-4b02-a273-d03f274ea5cc";
            mnuSettings.Image = 2;
            mnuSettings.ImageList = NewImages;
            mnuSettings.ImageTransparentColor = System.Drawing.Color.Transparent;
            mnuSettings.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            mnuSettings.UpdateCounter = 28;
            mnuSettings.Click += new ADXClick_EventHandler(mnuSettings_Click);
            // 
            // mnuGenerateNumbers
            // 
            mnuGenerateNumbers.Caption = "&Generate Numbers";
            mnuGenerateNumbers.ControlTag = "fec6c115-d9a4-4924-9e04-125e2a4996a4";
            mnuGenerateNumbers.Image = 15;
            mnuGenerateNumbers.ImageList = NewImages;
            mnuGenerateNumbers.ImageTransparentColor = System.Drawing.Color.White;
            mnuGenerateNumbers.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            mnuGenerateNumbers.UpdateCounter = 21;
            mnuGenerateNumbers.Visible = false;
            mnuGenerateNumbers.Click += new ADXClick_EventHandler(mnuGenerateNumbers_Click);
            // 
            // mnuHome
            // 
            mnuHome.BeginGroup = true;
            mnuHome.Caption = "&Support";
            mnuHome.ControlTag = "76229cc3-8309-43f9-a648-1fe5c1c800bb";
            mnuHome.Image = 11;
            mnuHome.ImageList = NewImages;
            mnuHome.ImageTransparentColor = System.Drawing.Color.Transparent;
            mnuHome.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            mnuHome.UpdateCounter = 28;
            mnuHome.Click += new ADXClick_EventHandler(mnuHome_Click);
            // 
            // mnuAbout
            // 
            mnuAbout.Caption = "&About Us";
            mnuAbout.ControlTag = "2314069a-6ba9-42ad-b2eb-7a0f1527c8a2";
            mnuAbout.Image = 3;
            mnuAbout.ImageList = NewImages;
            mnuAbout.ImageTransparentColor = System.Drawing.Color.Transparent;
            mnuAbout.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            mnuAbout.UpdateCounter = 19;
            mnuAbout.Click += new ADXClick_EventHandler(mnuAbout_Click);
            // 
            // ExcelCommandBarContextMenu
            // 
            ExcelCommandBarContextMenu.CommandBarName = "Cell";
            ExcelCommandBarContextMenu.CommandBarTag = "3bf1e65e-a831-4804-9967-33726f482055";
            ExcelCommandBarContextMenu.Controls.Add(cmdContextSendSMS);
            ExcelCommandBarContextMenu.SupportedApp = ADXOfficeHostApp.ohaExcel;
            ExcelCommandBarContextMenu.SupportedApps = ADXOfficeHostApp.ohaExcel;
            ExcelCommandBarContextMenu.Temporary = true;
            ExcelCommandBarContextMenu.UpdateCounter = 52;
            ExcelCommandBarContextMenu.BeforeAddControls += new System.EventHandler(ExcelCommandBarContextMenu_BeforeAddControls);
            // 
            // cmdContextSendSMS
            // 
            cmdContextSendSMS.BeginGroup = true;
            cmdContextSendSMS.Caption = "Send SMS";
            cmdContextSendSMS.ControlTag = "3dc4ef7e-3dd2-4098-a4f9-9bebfa1fd307";
            cmdContextSendSMS.Image = 2;
            cmdContextSendSMS.ImageTransparentColor = System.Drawing.Color.Transparent;
            cmdContextSendSMS.Style = ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            cmdContextSendSMS.Temporary = true;
            cmdContextSendSMS.UpdateCounter = 27;
            cmdContextSendSMS.Click += new ADXClick_EventHandler(cmdContextSendSMS_Click);
            // 
            // adxRibbonTab1
            // 
            adxRibbonTab1.Caption = "Perfect XL SMS";
            adxRibbonTab1.Controls.Add(adxRibbonGroup1);
            adxRibbonTab1.Controls.Add(adxRibbonGroup2);
            adxRibbonTab1.Controls.Add(adxRibbonGroup3);
            adxRibbonTab1.Controls.Add(adxRibbonGroup4);
            adxRibbonTab1.Id = "adxRibbonTab_7a0c227c6e9942edb25df760ecec4f53";
            adxRibbonTab1.Ribbons = ADXRibbons.msrExcelWorkbook;
            // 
            // adxRibbonGroup1
            // 
            adxRibbonGroup1.Caption = "SMS";
            adxRibbonGroup1.Controls.Add(tabSendSMS);
            adxRibbonGroup1.Id = "adxRibbonGroup_4b52582c16354d60aaf7e637a943a0f2";
            adxRibbonGroup1.Image = 2;
            adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
            adxRibbonGroup1.Ribbons = ADXRibbons.msrExcelWorkbook;
            // 
            // tabSendSMS
            // 
            tabSendSMS.Caption = "Send SMS";
            tabSendSMS.Description = "Send SMS";
            tabSendSMS.Id = "adxRibbonButton_f36b699d5d3a4bf38b348fbd2d692c5f";
            tabSendSMS.Image = 7;
            tabSendSMS.ImageList = imageList64;
            tabSendSMS.ImageTransparentColor = System.Drawing.Color.Transparent;
            tabSendSMS.Ribbons = ADXRibbons.msrExcelWorkbook;
            tabSendSMS.ShowCaption = false;
            tabSendSMS.Size = ADXRibbonXControlSize.Large;
            tabSendSMS.OnClick += new ADXRibbonOnAction_EventHandler(tabSendSMS_OnClick);
            // 
            // imageList64
            // 
            imageList64.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList64.ImageStream");
            imageList64.TransparentColor = System.Drawing.Color.Transparent;
            imageList64.Images.SetKeyName(0, "Home64.png");
            imageList64.Images.SetKeyName(1, "Send (Email)64.png");
            imageList64.Images.SetKeyName(2, "Wallet48.png");
            imageList64.Images.SetKeyName(3, "info.png");
            imageList64.Images.SetKeyName(4, "lock.png");
            imageList64.Images.SetKeyName(5, "comments.png");
            imageList64.Images.SetKeyName(6, "full_page.png");
            imageList64.Images.SetKeyName(7, "sms.png");
            imageList64.Images.SetKeyName(8, "Settings64.png");
            // 
            // adxRibbonGroup2
            // 
            adxRibbonGroup2.Caption = "Tools";
            adxRibbonGroup2.Controls.Add(tabCheckBalance);
            adxRibbonGroup2.Controls.Add(tabChangePassword);
            adxRibbonGroup2.Controls.Add(tabGenerateNumbers);
            adxRibbonGroup2.Id = "adxRibbonGroup_90069b2d58154061a3b65b30869e0135";
            adxRibbonGroup2.Image = 0;
            adxRibbonGroup2.ImageTransparentColor = System.Drawing.Color.Transparent;
            adxRibbonGroup2.Ribbons = ADXRibbons.msrExcelWorkbook;
            // 
            // tabCheckBalance
            // 
            tabCheckBalance.Caption = "Check Balance";
            tabCheckBalance.Id = "adxRibbonButton_86c433603f6a4c98ae82070d6e1bacc7";
            tabCheckBalance.Image = 2;
            tabCheckBalance.ImageList = imageList64;
            tabCheckBalance.ImageTransparentColor = System.Drawing.Color.Transparent;
            tabCheckBalance.Ribbons = ADXRibbons.msrExcelWorkbook;
            tabCheckBalance.Size = ADXRibbonXControlSize.Large;
            tabCheckBalance.OnClick += new ADXRibbonOnAction_EventHandler(tabCheckBalance_OnClick);
            // 
            // tabChangePassword
            // 
            tabChangePassword.Caption = "Change Password";
            tabChangePassword.Id = "adxRibbonButton_03133aded54345eaaf05cda3228be6b4";
            tabChangePassword.Image = 4;
            tabChangePassword.ImageList = imageList64;
            tabChangePassword.ImageTransparentColor = System.Drawing.Color.Transparent;
            tabChangePassword.Ribbons = ADXRibbons.msrExcelWorkbook;
            tabChangePassword.Size = ADXRibbonXControlSize.Large;
            tabChangePassword.OnClick += new ADXRibbonOnAction_EventHandler(tabChangePassword_OnClick);
            // 
            // tabGenerateNumbers
            // 
            tabGenerateNumbers.Caption = "Generate Numbers";
            tabGenerateNumbers.Id = "adxRibbonButton_48ed615a2f7547149511d5991075e0c9";
            tabGenerateNumbers.Image = 6;
            tabGenerateNumbers.ImageList = imageList64;
            tabGenerateNumbers.ImageTransparentColor = System.Drawing.Color.Transparent;
            tabGenerateNumbers.Ribbons = ADXRibbons.msrExcelWorkbook;
            tabGenerateNumbers.Size = ADXRibbonXControlSize.Large;
            tabGenerateNumbers.OnClick += new ADXRibbonOnAction_EventHandler(tabGenerateNumbers_OnClick);
            // 
            // adxRibbonGroup3
            // 
            adxRibbonGroup3.Caption = "Settings";
            adxRibbonGroup3.Controls.Add(tabSettings);
            adxRibbonGroup3.Id = "adxRibbonGroup_f0d0b93649694c87ab5d2f85899baff6";
            adxRibbonGroup3.ImageTransparentColor = System.Drawing.Color.Transparent;
            adxRibbonGroup3.Ribbons = ADXRibbons.msrExcelWorkbook;
            // 
            // tabSettings
            // 
            tabSettings.Caption = "Settings";
            tabSettings.Id = "adxRibbonButton_7fec15251653449baf932a7a0fad3c7b";
            tabSettings.Image = 8;
            tabSettings.ImageList = imageList64;
            tabSettings.ImageTransparentColor = System.Drawing.Color.Transparent;
            tabSettings.Ribbons = ADXRibbons.msrExcelWorkbook;
            tabSettings.Size = ADXRibbonXControlSize.Large;
            tabSettings.OnClick += new ADXRibbonOnAction_EventHandler(tabSettings_OnClick);
            // 
            // adxRibbonGroup4
            // 
            adxRibbonGroup4.Caption = "About";
            adxRibbonGroup4.Controls.Add(tabSupport);
            adxRibbonGroup4.Controls.Add(tabAbout);
            adxRibbonGroup4.Id = "adxRibbonGroup_fc0da97c19d24abaa3107a911e9781be";
            adxRibbonGroup4.ImageTransparentColor = System.Drawing.Color.Transparent;
            adxRibbonGroup4.Ribbons = ADXRibbons.msrExcelWorkbook;
            // 
            // tabSupport
            // 
            tabSupport.Caption = "Support";
            tabSupport.Id = "adxRibbonButton_be2e89aec4944f4aa56239f692e4240b";
            tabSupport.Image = 0;
            tabSupport.ImageList = imageList64;
            tabSupport.ImageTransparentColor = System.Drawing.Color.Transparent;
            tabSupport.Ribbons = ADXRibbons.msrExcelWorkbook;
            tabSupport.Size = ADXRibbonXControlSize.Large;
            tabSupport.OnClick += new ADXRibbonOnAction_EventHandler(tabSupport_OnClick);
            // 
            // tabAbout
            // 
            tabAbout.Caption = "About Us";
            tabAbout.Id = "adxRibbonButton_6eb0bf8f9b154c3ca98493c295e7dbc5";
            tabAbout.Image = 3;
            tabAbout.ImageList = imageList64;
            tabAbout.ImageTransparentColor = System.Drawing.Color.Transparent;
            tabAbout.Ribbons = ADXRibbons.msrExcelWorkbook;
            tabAbout.Size = ADXRibbonXControlSize.Large;
            tabAbout.OnClick += new ADXRibbonOnAction_EventHandler(tabAbout_OnClick);
            // 
            // ExcelRibbonContextMenu
            // 
            ExcelRibbonContextMenu.ContextMenuNames.AddRange(new string[] {
                "Excel.ContextMenuCell",
                "Excel.ContextMenuColumn",
                "Excel.ContextMenuRow"});
            ExcelRibbonContextMenu.Controls.Add(ribbonContextSendSMS);
            ExcelRibbonContextMenu.Ribbons = ADXRibbons.msrExcelWorkbook;
            // 
            // ribbonContextSendSMS
            // 
            ribbonContextSendSMS.Caption = "Send SMS";
            ribbonContextSendSMS.Id = "adxRibbonButton_9f81a2d5319248bdbada498cbc2ae05e";
            ribbonContextSendSMS.Image = 23;
            ribbonContextSendSMS.ImageList = NewImages;
            ribbonContextSendSMS.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonContextSendSMS.Ribbons = ADXRibbons.msrExcelWorkbook;
            ribbonContextSendSMS.OnClick += new ADXRibbonOnAction_EventHandler(ribbonContextSendSMS_OnClick);
            // 
            // AddinModule
            // 
            AddinName = "ExcelSMS2015";
            SupportedApps = ADXOfficeHostApp.ohaExcel;
            AddinInitialize += new ADXEvents_EventHandler(AddinModule_AddinInitialize);
        }

        #endregion

        #region Add-in Express automatic code
        // Required by Add-in Express - do not modify
        // the methods within this region

        public override System.ComponentModel.IContainer GetContainer() {
            // Creating the container lazily means callers get a non-null container whether or not
            // InitializeComponent has run yet.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }
        
        /// <summary>
        /// Runs when the assembly is registered for COM and hands the type to Add-in Express to
        /// write its registration.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunctionAttribute()]
        public static void AddinRegister(System.Type t) {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }

        /// <summary>
        /// The counterpart of AddinRegister, run when the assembly is unregistered from COM.
        /// </summary>
        [System.Runtime.InteropServices.ComUnregisterFunctionAttribute()]
        public static void AddinUnregister(System.Type t) {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
        }

        /// <summary>
        /// Adds nothing to the base removal of the add-in's controls.
        /// </summary>
        public override void UninstallControls() {
            base.UninstallControls();
        }

        #endregion
        #region Add-in Express automatic and custom code
        /// <summary>
        /// For internal use by Add-in Express
        /// </summary> 
        public static AddinModule CurrentInstance
        {
            get
            {
                // The "as" cast gives null when the running module is not an AddinModule.
                return ADXAddinModule.CurrentInstance as AddinModule;
            }
        }
        /// <summary>
        /// The host Excel application.
        /// </summary>
        public Microsoft.Office.Interop.Excel._Application ExcelApp {
            // Gives null when the host is not an Excel application object.
            get {return  HostApplication as Microsoft.Office.Interop.Excel._Application;}
        }
        private Microsoft.Office.Interop.Excel.Range GetSelectedRange()
        {
            // ExcelApp is the host as the Excel application; this add-in is registered only for
            // Excel, so it is expected to be set.
            // Selection is not always a Range (a chart or shape can be selected), so the "as" cast
            // gives null in that case, and the callers check for it.
            return ExcelApp.Selection as Microsoft.Office.Interop.Excel.Range;
        }
        #endregion
        /// <summary>
        /// Created by the first Login call and reused on every later one.
        /// </summary>
        ExcelSMS.Forms.frmSettings fSettings = null;
        /// <summary>
        /// Holds the most recent compose form. ComposeSMS and ComposeSMSWithRange dispose it and
        /// replace it on every call.
        /// </summary>
        ExcelSMS.Forms.frmCompose fCompose = null;
        /// <summary>
        /// Created by the first Balance call and then reused, because a form closed after
        /// ShowDialog is hidden rather than disposed.
        /// </summary>
        ExcelSMS.Forms.frmBalance fBalance = null;

        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            //from Excel 2010 on the command bar context menu is not used for the ribbon
            if (HostMajorVersion >= 14)
            {
                // On these hosts ExcelRibbonContextMenu supplies the Send SMS entry instead. Below
                // major version 14 the flag is left at its default.
                ExcelCommandBarContextMenu.UseForRibbon = false;
            }
        }

        /// <summary>
        /// Uses the same logic as ribbonContextSendSMS_OnClick, but serves the command-bar "Cell"
        /// menu.
        /// </summary>
        private void cmdContextSendSMS_Click(object sender)
        {
            Microsoft.Office.Interop.Excel.Range range = GetSelectedRange();

            // Only a non-range selection stops here. A multi-cell selection is passed whole to
            // ComposeSMSWithRange.
            if (range == null)
                MessageBox.Show("Please select a Range in Excel and choose this option.");
            else
                ComposeSMSWithRange(range);
        }

        //when ribbon's send sms button is clicked
        private void tabSendSMS_OnClick(object sender, IRibbonControl control, bool pressed) { ComposeSMS(); }

        //when ribbon's check balance button is clicked
        private void tabCheckBalance_OnClick(object sender, IRibbonControl control, bool pressed) { Balance(); }

        //when ribbon's chang password button is clicked
        private void tabChangePassword_OnClick(object sender, IRibbonControl control, bool pressed) { ChangePassword(); }

        //when ribbon's generate numbers button is clicked
        private void tabGenerateNumbers_OnClick(object sender, IRibbonControl control, bool pressed) { ExcelSMS.Forms.frmGenerateNumbers frm = new ExcelSMS.Forms.frmGenerateNumbers(); frm.ShowDialog(); frm.Dispose(); }

        //when ribbon's support button is clicked
        private void tabSupport_OnClick(object sender, IRibbonControl control, bool pressed) { WebApplicaton(); }

        //when ribbon's settings button is clicked
        private void tabSettings_OnClick(object sender, IRibbonControl control, bool pressed) { Login(); }

        //when ribbon's about us button is clicked
        private void tabAbout_OnClick(object sender, IRibbonControl control, bool pressed) { ExcelSMS.Forms.frmAbout frm = new ExcelSMS.Forms.frmAbout(); frm.Show(); }

        //when send sms menu is clicked for Excel 2003
        private void mnuSendSMS_Click(object sender) { ComposeSMS(); }

        //when check balance menu is clicked for Excel 2003
        private void mnuCheckBalance_Click(object sender) { Balance(); }

        //when change password menu is clicked for Excel 2003
        private void mnuChangePassword_Click(object sender) { ChangePassword(); }

        //when settings menu is clicked for Excel 2003
        private void mnuSettings_Click(object sender) { Login(); }

        //when generate numbers menu is clicked for Excel 2003
        private void mnuGenerateNumbers_Click(object sender) { ExcelSMS.Forms.frmGenerateNumbers frm = new ExcelSMS.Forms.frmGenerateNumbers(); frm.ShowDialog(); frm.Dispose(); }

        //when website menu is clicked for Excel 2003
        private void mnuHome_Click(object sender) { WebApplicaton(); }

        //when about menu is clicked for Excel 2003
        private void mnuAbout_Click(object sender) { ExcelSMS.Forms.frmAbout frm = new ExcelSMS.Forms.frmAbout(); frm.Show(); }

        //when send sms button is clicked for Excel 2003
        private void btnSendSMS_Click(object sender) { ComposeSMS(); }

        //when change password button is clicked for Excel 2003
        private void btnChangePassword_Click(object sender) { ChangePassword(); }

        //when check balance button is clicked for Excel 2003
        private void btnCheckBalance_Click(object sender) { Balance(); }

        //when settings button is clicked for Excel 2003
        private void btnSettings_Click(object sender) { Login(); }

        //when generate numbers button is clicked for Excel 2003
        private void btnGenerateNumbers_Click(object sender) { ExcelSMS.Forms.frmGenerateNumbers frm = new ExcelSMS.Forms.frmGenerateNumbers(); frm.ShowDialog(); frm.Dispose(); }

        //when support button is clicked for Excel 2003
        private void btnSupport_Click(object sender) { WebApplicaton(); }

        //when about us button is clicked for Excel 2003
        private void btnAboutUs_Click(object sender) { ExcelSMS.Forms.frmAbout frm = new ExcelSMS.Forms.frmAbout(); frm.Show(); }


        #region Helper methods

        /// <summary>
        /// Shows user credit balance in a new form
        /// </summary>
        private void Balance()
        {
            // Any exception from showing the balance form becomes a generic message box, so
            // nothing propagates back into Excel.
            try
            {
                // An empty profile ID means no account has been set, so the settings dialog must
                // succeed first.
                if (string.IsNullOrEmpty(Properties.Settings.Default.SMSProfileID))
                {
                    // If the user cancels, or Login fails and returns Cancel, the balance form is
                    // not shown at all.
                    if (Login() == DialogResult.OK)
                    {
                        if (fBalance == null)
                            fBalance = new frmBalance();
                        fBalance.ShowDialog();
                    }
                }
                else
                {
                    // Follows the same path as the login branch, without the settings step.
                    if (fBalance == null)
                        fBalance = new frmBalance();
                    fBalance.ShowDialog();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Unexpected error occured. Please try after some time.");
            }

        }

        /// <summary>
        /// Changes user password
        /// </summary>
        private void ChangePassword()
        {
            try
            {
                // The password form is built before the login check, so it is created even when
                // the user then cancels the login; it is disposed either way.
                frmChangePassword frm = new frmChangePassword();
                // Uses the same account check as Balance and the compose helpers.
                if (string.IsNullOrEmpty(Properties.Settings.Default.SMSProfileID))
                {
                    if (Login() == DialogResult.OK)
                    {
                        // Runs only after the settings dialog returns OK.
                        frm.ShowDialog();
                    }
                }
                else
                {
                    frm.ShowDialog();
                }
                frm.Dispose();
            }
            catch (Exception)
            {
                MessageBox.Show("Unexpected error occured. Please try after some time.");
            }
        }

        /// <summary>
        /// Compose SMS with a specific range
        /// </summary>
        private void ComposeSMSWithRange(Microsoft.Office.Interop.Excel.Range range)
        {
            // Exceptions from the login or compose steps end in the same generic message used by
            // the other helpers.
            try
            {
                if (string.IsNullOrEmpty(Properties.Settings.Default.SMSProfileID))
                {
                    if (Login() == DialogResult.OK)
                    {
                        // A new frmCompose is built on every call so the range passed in is the
                        // one used; reusing the old form would keep the previous selection. The old
                        // form is disposed before it is replaced.
                        if (fCompose != null)
                            fCompose.Dispose();
                        fCompose = null;
                        // The selection is handed to frmCompose's range constructor. ComposeSMS
                        // uses the parameterless one instead.
                        fCompose = new frmCompose(range);
                        fCompose.ShowDialog();
                    }
                }
                else
                {
                    // Replaces the compose form the same way as the login branch, once a profile
                    // ID is already set.
                    if (fCompose != null)
                        fCompose.Dispose();
                    fCompose = null;
                    fCompose = new frmCompose(range);
                    fCompose.ShowDialog();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Unexpected error occured. Please try after some time.");
            }
        }

        /// <summary>
        /// Compose SMS
        /// </summary>
        private void ComposeSMS()
        {
            // Mirrors ComposeSMSWithRange but opens frmCompose with no selection. The old form is
            // still disposed and replaced on each call.
            try
            {
                if (string.IsNullOrEmpty(Properties.Settings.Default.SMSProfileID))
                {
                    if (Login() == DialogResult.OK)
                    {
                        if (fCompose != null)
                            fCompose.Dispose();
                        fCompose = null;
                        // The parameterless constructor means no worksheet range is passed to the
                        // form.
                        fCompose = new frmCompose();
                        fCompose.ShowDialog();
                    }
                }
                else
                {
                    if (fCompose != null)
                        fCompose.Dispose();
                    fCompose = null;
                    fCompose = new frmCompose();
                    fCompose.ShowDialog();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Unexpected error occured. Please try after some time.");
            }
        }

        /// <summary>
        /// User login
        /// </summary>
        private DialogResult Login()
        {
            // Starts as Cancel so that if building or showing the form throws, callers receive
            // Cancel and skip their own form. For example, Balance with an empty SMSProfileID
            // reaches Login, the exception shows a message, Cancel comes back, and no balance form
            // opens.
            DialogResult res = DialogResult.Cancel;

            try
            {
                if (fSettings == null)
                    fSettings = new frmSettings();
                // The dialog's own result is returned, and callers continue only on OK.
                res = fSettings.ShowDialog();
            }
            catch (Exception)
            {
                    MessageBox.Show("Unexpected error occured. Please try after some time.");
            }

            return res;
        }

        /// <summary>
        /// opens add-in's web page
        /// </summary>
        private void WebApplicaton()
        {
            try
            {
                // Hands the HomePage setting to the shell to open. If the shell cannot start it,
                // the exception is caught below and reported with the generic message.
                System.Diagnostics.Process.Start(Properties.Settings.Default.HomePage);
            }
            catch (Exception)
            {
                    MessageBox.Show("Unexpected error occured. Please try after some time.");
            }
        }
        #endregion


        /// <summary>
        /// Registered for the cell menu in InitializeComponent but does nothing, so the menu's
        /// controls are added unchanged.
        /// </summary>
        private void ExcelCommandBarContextMenu_BeforeAddControls(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Serves the ribbon-era cell, column and row context menus, and mirrors
        /// cmdContextSendSMS_Click.
        /// </summary>
        private void ribbonContextSendSMS_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            Microsoft.Office.Interop.Excel.Range range = GetSelectedRange();

            // A chart or shape selection yields null here and gets the prompt instead of the
            // compose form.
            if (range == null)
                MessageBox.Show("Please select a Range in Excel and choose this option.");
            else
                ComposeSMSWithRange(range);

        }

    }
}
