// Stand-in for Excel and for regasm. "/register DLL" and "/unregister DLL" call the assembly's COM
// (un)register functions; a plain start ("/version N", default 16) opens a worksheet grid, loads each add-in
// registered under the Excel add-ins key, connects it and shows its ribbon tab or command bars and its
// cell context menu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class HostForm : Form, Excel._Application
    {
        public readonly DataGridView Grid = new Sheet { Dock = DockStyle.Fill, ColumnCount = 8, RowCount = 20, AllowUserToAddRows = false };
        public readonly List<ADXAddinModule> Modules = new List<ADXAddinModule>();

        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 2 && args[0] != "/version")
            {
                Type attribute = args[0] == "/register" ? typeof(ComRegisterFunctionAttribute) : typeof(ComUnregisterFunctionAttribute);
                // Only the assembly's own register or unregister functions run here, unlike
                // regasm, which also writes the COM class entries for the assembly's types.
                foreach (Type type in Assembly.LoadFrom(args[1]).GetExportedTypes())
                    foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Where(m => m.IsDefined(attribute)))
                        method.Invoke(null, new object[] { type });
                return;
            }
            Application.Run(new HostForm(args.Length == 2 ? int.Parse(args[1]) : 16));
        }

        public HostForm(int version)
        {
            Text = "Excel " + version;
            Width = 1000;
            Height = 600;
            for (int column = 0; column < Grid.ColumnCount; column++)
                Grid.Columns[column].HeaderText = ((char)('A' + column)).ToString();
            // A value typed in that parses as a number is kept as a double, as Excel does.
            Grid.CellEndEdit += (sender, e) =>
            {
                double number;
                if (double.TryParse(Grid[e.ColumnIndex, e.RowIndex].Value as string, out number))
                    Grid[e.ColumnIndex, e.RowIndex].Value = number;
            };
            Grid.ContextMenuStrip = new ContextMenuStrip();
            Controls.Add(Grid);
            using (RegistryKey addins = Registry.CurrentUser.OpenSubKey(ADXAddinModule.AddinsKey))
                foreach (string progId in addins == null ? new string[0] : addins.GetSubKeyNames())
                    using (RegistryKey key = addins.OpenSubKey(progId))
                        if ((int)key.GetValue("LoadBehavior", 0) == 3)
                            LoadAddin((string)key.GetValue("CodeBase"), progId, version);
            FormClosed += (sender, e) => Modules.ForEach(module => { module.UninstallControls(); module.Dispose(); });
        }

        void LoadAddin(string path, string progId, int version)
        {
            // The add-in's own references are found beside it, whatever version they are asked for under.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = Path.Combine(Path.GetDirectoryName(path), new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Type type = Assembly.LoadFrom(path).GetExportedTypes().First(t => string.Equals(Marshal.GenerateProgIdForType(t), progId, StringComparison.OrdinalIgnoreCase));
            ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(type);
            module.Connect(this, version);
            Modules.Add(module);
            ComponentCollection components = module.GetContainer().Components;
            foreach (ADXComponent component in components.OfType<ADXComponent>())
            {
                ADXContextMenu cell = component as ADXContextMenu;
                if (component is ADXRibbonTab && version >= 12)
                    Bar(component.Caption + ":", component.Controls.SelectMany(group => group.Controls));
                else if (component is ADXRibbonContextMenu && version >= 14 || cell != null && version < 14 && (version < 12 || cell.UseForRibbon))
                {
                    if (cell != null)
                        cell.OnBeforeAddControls();
                    Grid.ContextMenuStrip.Items.AddRange(Items(component.Controls));
                }
                else if (component is ADXCommandBar && cell == null && version < 12)
                {
                    Bar(((ADXCommandBar)component).CommandBarName, component.Controls);
                }
            }
        }

        /// <summary>Adds a bar holding the visible controls above the grid.</summary>
        void Bar(string name, IEnumerable<ADXComponent> controls)
        {
            ToolStrip bar = name == "Worksheet Menu Bar" ? new MenuStrip() : new ToolStrip();
            bar.Items.Add(name);
            bar.Items.AddRange(Items(controls));
            Controls.Add(bar);
        }

        /// <summary>Menu items for the visible controls; hidden ones are left out.</summary>
        ToolStripItem[] Items(IEnumerable<ADXComponent> controls)
        {
            return controls.Where(c => c.Visible).Select(Item).ToArray();
        }

        /// <summary>A menu item for a button, or for a popup with its visible controls.</summary>
        ToolStripItem Item(ADXComponent control)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(control.Caption);
            if (control is ADXCommandBarPopup)
                item.DropDownItems.AddRange(Items(control.Controls));
            else if (control is ADXRibbonButton)
                item.Click += (sender, e) => ((ADXRibbonButton)control).PerformClick();
            else
                item.Click += (sender, e) => ((ADXCommandBarButton)control).PerformClick();
            return item;
        }

        public object Selection
        {
            // This gives null when no cell is selected, whereas in Excel a worksheet always has at
            // least one selected cell.
            get { return Grid.SelectedCells.Count == 0 ? null : new GridRange(Grid, Grid.SelectedCells.Cast<DataGridViewCell>()); }
        }

        public Excel.Range ActiveCell
        {
            get { return new GridRange(Grid, new[] { Grid.CurrentCell }); }
        }
    }

    /// <summary>A grid whose right click keeps the selection, as Excel's does, for the cell context menu.</summary>
    class Sheet : DataGridView
    {
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Every right click is dropped, so the selection never moves, whereas Excel moves the
            // selection to the clicked cell when that cell lies outside it.
            if (e.Button != MouseButtons.Right)
                base.OnMouseDown(e);
        }
    }

    /// <summary>Cells of the grid as an Excel Range.</summary>
    class GridRange : Excel.Range
    {
        readonly DataGridView grid;
        readonly DataGridViewCell[] cells;

        public GridRange(DataGridView grid, IEnumerable<DataGridViewCell> cells)
        {
            this.grid = grid;
            this.cells = cells.OrderBy(c => c.RowIndex).ThenBy(c => c.ColumnIndex).ToArray();
        }

        public Excel.Range Cells
        {
            get { return this; }
        }

        public object Value2
        {
            // For several cells this gives only the first cell's value, unlike Excel, whose Value2
            // gives a two-dimensional array for a multi-cell range.
            get { return cells[0].Value; }
            set { foreach (DataGridViewCell cell in cells) cell.Value = value; }
        }

        public Excel.Range get_Offset(object RowOffset, object ColumnOffset)
        {
            return new GridRange(grid, cells.Select(c =>
            {
                int row = c.RowIndex + Convert.ToInt32(RowOffset);
                // Rows past the grid's end are added here, so a downward offset never runs off the
                // sheet, whereas an Excel worksheet has a fixed number of rows.
                if (row >= grid.RowCount)
                    grid.RowCount = row + 1;
                return grid[c.ColumnIndex + Convert.ToInt32(ColumnOffset), row];
            }).ToList());
        }

        public IEnumerator GetEnumerator()
        {
            return cells.Select(c => new GridRange(grid, new[] { c })).GetEnumerator();
        }
    }
}
