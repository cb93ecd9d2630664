// Stand-in for the Add-in Express library (AddinExpress.MSO): the types and members that AddinModule
// uses, and the host's side of them (Connect, PerformClick), which the Excel stand-in calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    public enum ADXOfficeHostApp { ohaExcel }
    public enum ADXMsoBarPosition { adxMsoBarFloating }
    public enum ADXMsoButtonStyle { adxMsoButtonIconAndCaption }
    public enum ADXRibbons { msrExcelWorkbook }
    public enum ADXRibbonXControlSize { Regular, Large }

    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    public interface IRibbonControl
    {
        string Id { get; }
    }

    public class ADXAddinModule : Component
    {
        /// <summary>The excel add-ins key that the host reads at start.</summary>
        public const string AddinsKey = @"Software\Microsoft\Office\Excel\Addins";

        public ADXAddinModule()
        {
            CurrentInstance = this;
        }

        public static ADXAddinModule CurrentInstance { get; private set; }
        public string AddinName { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public object HostApplication { get; private set; }
        public int HostMajorVersion { get; private set; }
        public event ADXEvents_EventHandler AddinInitialize;

        public virtual IContainer GetContainer()
        {
            return null;
        }

        public virtual void UninstallControls()
        {
        }

        /// <summary>
        /// Host side: hands the module its host application and version, then initializes it.
        /// </summary>
        public void Connect(object hostApplication, int hostMajorVersion)
        {
            HostApplication = hostApplication;
            HostMajorVersion = hostMajorVersion;
            AddinInitialize?.Invoke(this, EventArgs.Empty);
        }

        public static void ADXRegister(Type t)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddinsKey + @"\" + Marshal.GenerateProgIdForType(t)))
            {
                key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                key.SetValue("CodeBase", t.Assembly.Location);
            }
        }

        public static void ADXUnregister(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(AddinsKey + @"\" + Marshal.GenerateProgIdForType(t), false);
        }
    }

    /// <summary>
    /// What the command bars, ribbon parts and their controls have in common; each one adds itself to
    /// the container it is given.
    /// </summary>
    public class ADXComponent : Component
    {
        public ADXComponent(IContainer container)
        {
            container.Add(this);
        }

        public string Caption { get; set; }
        public string Id { get; set; }
        public string ControlTag { get; set; }
        public List<ADXComponent> Controls { get; } = new List<ADXComponent>();
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public int Image { get; set; } = -1;
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
    }

    public class ADXCommandBar : ADXComponent
    {
        public ADXCommandBar(IContainer container) : base(container) { }
        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public ADXMsoBarPosition Position { get; set; }
    }

    public class ADXContextMenu : ADXCommandBar
    {
        public ADXContextMenu(IContainer container) : base(container) { }
        public ADXOfficeHostApp SupportedApp { get; set; }
        public bool UseForRibbon { get; set; } = true;
        public event EventHandler BeforeAddControls;

        /// <summary>Host side: raised before the menu's controls are added to the host's menu.</summary>
        public void OnBeforeAddControls()
        {
            BeforeAddControls?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ADXCommandBarPopup : ADXComponent
    {
        public ADXCommandBarPopup(IContainer container) : base(container) { }
        public int BeforeID { get; set; }
    }

    public class ADXCommandBarButton : ADXComponent
    {
        public ADXCommandBarButton(IContainer container) : base(container) { }
        public ADXMsoButtonStyle Style { get; set; }
        public string TooltipText { get; set; }
        public event ADXClick_EventHandler Click;

        /// <summary>Host side: the user clicked the button.</summary>
        public void PerformClick()
        {
            Click?.Invoke(this);
        }
    }

    public class ADXExcelAppEvents : Component
    {
        public ADXExcelAppEvents(IContainer container)
        {
            container.Add(this);
        }
    }

    public class ADXRibbonTab : ADXComponent
    {
        public ADXRibbonTab(IContainer container) : base(container) { }
    }

    public class ADXRibbonGroup : ADXComponent
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }
    }

    public class ADXRibbonContextMenu : ADXComponent
    {
        public ADXRibbonContextMenu(IContainer container) : base(container) { }
        public List<string> ContextMenuNames { get; } = new List<string>();
    }

    public class ADXRibbonButton : ADXComponent, IRibbonControl
    {
        public ADXRibbonButton(IContainer container) : base(container) { }
        public string Description { get; set; }
        public bool ShowCaption { get; set; } = true;
        public ADXRibbonXControlSize Size { get; set; }
        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>Host side: the user clicked the button.</summary>
        public void PerformClick()
        {
            OnClick?.Invoke(this, this, false);
        }
    }
}
