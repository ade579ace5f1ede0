// Stand-in for Sunny.UI (SunnyUI), which no registry serves here: each UI* control is a thin
// subclass of its WinForms twin, with only the members that the plug-in calls.
using System;
using System.Linq;
using System.Windows.Forms;

namespace Sunny.UI
{
	public enum UIStyle { Orange }

	public class UIButton : Button { }
	public class UISymbolButton : Button { }
	public class UICheckBox : CheckBox { }
	public class UILabel : Label { }
	public class UITextBox : TextBox { }
	public class UIComboBox : ComboBox { }
	public class UIProcessBar : ProgressBar { }
	public class UIProgressIndicator : ProgressBar { public UIProgressIndicator() => Style = ProgressBarStyle.Marquee; }
	public class UITabControl : TabControl { }
	public class UISplitContainer : SplitContainer { }
	public class UIContextMenuStrip : ContextMenuStrip { }

	/// <summary>A tree of checkable nodes; its Text is the checked nodes' texts.</summary>
	public class UIComboTreeView : TreeView
	{
		public UIComboTreeView() => CheckBoxes = true;

		public override string Text
		{
			get => string.Join("; ", Obsalin.TreeNodeExtensions.Descendants(Nodes).Where(n => n.Checked).Select(n => n.Text));
			set { }
		}
	}

	public class UIForm : Form
	{
		public bool ShowAskDialog(string title, string message, UIStyle style, bool showMask) =>
			MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

		public void ShowWarningDialog(string message) =>
			MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}

	/// <summary>A dialog with OK and Cancel at its foot; IsOK tells which one closed it.</summary>
	public class UIEditForm : UIForm
	{
		protected Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
		protected Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

		public UIEditForm()
		{
			var foot = new Panel { Dock = DockStyle.Bottom, Height = 36 };
			foot.Controls.AddRange(new Control[] { btnOK, btnCancel });
			Controls.Add(foot);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			StartPosition = FormStartPosition.CenterParent;
		}

		public bool IsOK => DialogResult == DialogResult.OK;

		/// <summary>Applies the theme; this stand-in has one look, so there is nothing to apply.</summary>
		public void Render() { }
	}

	/// <summary>The one shared instance of a settings class.</summary>
	public class BaseConfig<T> where T : new()
	{
		public static T Current { get; } = new T();
	}

	public static class ControlExtensions
	{
		public static void ShowContextMenuStrip(this Control control, ContextMenuStrip menu, int x, int y) => menu.Show(control, x, y);
	}
}
