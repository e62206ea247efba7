namespace SinusGenerator.UI.Utils
{
	using System;
	using System.Collections.Generic;
	using WpfUtils.Windows.BaseViewModels;
	using WpfUtils.Windows.BaseViews;
	using WpfUtils.Windows.Utils;
	using SinusGenerator.UI.ViewModels.Dialogs;

	/// <summary>
	/// Shows the generator and detector dialogs modally, owned by a native window. No dialog
	/// layouts exist, so each view is a plain view: the window shows the dialog's buttons.
	/// </summary>
	public static class SinusGeneratorDialogManager
	{
		private class Manager : BaseDialogManager
		{
			private readonly Dictionary<Type, DialogInfo> _views = new Dictionary<Type, DialogInfo>
			{
				{ typeof(SinusGeneratorBrowserViewModel), new DialogInfo(DialogType.Ok, () => new BaseView(null), true, true) },
				{ typeof(SinusDetectorBrowserViewModel), new DialogInfo(DialogType.Ok, () => new BaseView(null), true, true) },
				{ typeof(SinusGeneratorEditorViewModel), new DialogInfo(DialogType.OkCancel, () => new BaseView(null), false, true) },
				{ typeof(SinusDetectorEditorViewModel), new DialogInfo(DialogType.OkCancel, () => new BaseView(null), false, true) },
			};

			public override Dictionary<Type, DialogInfo> ViewInfoDictionary => _views;
		}

		private static readonly Manager Instance = new Manager();

		public static bool? ShowDialog<T>(T view_model, IntPtr owner_window) where T : BaseWindowViewModel
		{
			return Instance.ShowDialog(view_model, owner_window);
		}
	}
}
