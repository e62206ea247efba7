namespace SinusGenerator.UI.Utils
{
	using System;
	using System.Collections.Generic;
	using WpfUtils.Windows.BaseViewModels;
	using WpfUtils.Windows.Utils;
	using SinusGenerator.UI.ViewModels.Dialogs;
	using SinusGenerator.UI.Views;

	/// <summary>
	/// Shows the generator and detector dialogs modally, owned by a native window, each view model
	/// in its view (Views/).
	/// </summary>
	public static class SinusGeneratorDialogManager
	{
		private class Manager : BaseDialogManager
		{
			private readonly Dictionary<Type, DialogInfo> _views = new Dictionary<Type, DialogInfo>
			{
				{ typeof(SinusGeneratorBrowserViewModel), new DialogInfo(DialogType.Ok, () => new SinusGeneratorBrowserView(), true, true) },
				{ typeof(SinusDetectorBrowserViewModel), new DialogInfo(DialogType.Ok, () => new SinusDetectorBrowserView(), true, true) },
				{ typeof(SinusGeneratorEditorViewModel), new DialogInfo(DialogType.OkCancel, () => new SinusGeneratorEditorView(), false, true) },
				{ typeof(SinusDetectorEditorViewModel), new DialogInfo(DialogType.OkCancel, () => new SinusDetectorEditorView(), false, true) },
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
