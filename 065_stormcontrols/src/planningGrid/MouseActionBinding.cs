/*
 * Defines serializable, read-only bindings: one links a mouse action to a button-and-modifier
 * combination, the other links a click action to click information. MouseButtonInfo compares by
 * value, so two instances with the same buttons and modifier keys are equal and hash alike.
 */
using System;
using System.Windows.Forms;

namespace storm.controls.planningGrid {
	[Serializable]
	public sealed class MouseActionBinding {
		public readonly MouseAction Action;
		public readonly MouseButtonInfo MouseButtonInfo;

		public MouseActionBinding(MouseAction action, MouseButtonInfo mouseButtonInfo) {
			Action = action;
			MouseButtonInfo = mouseButtonInfo;
		}
	}


	[Serializable]
	public sealed class MouseButtonInfo {
		public readonly MouseButtons MouseButtons;
		public readonly Keys KeyModifiers;

		public MouseButtonInfo(MouseButtons mouseButtons, Keys keyModifiers) {
			MouseButtons = mouseButtons;
			KeyModifiers = keyModifiers;
		}

		/// <summary>
		/// Reference identity is checked first, which also makes two nulls equal; one null alone is
		/// unequal; otherwise both the button flags and the modifier keys must match.
		/// </summary>
		public static bool operator==(MouseButtonInfo a, MouseButtonInfo b) {
			if ((object)a == (object)b)
				return true;

			if ((object)a == null || (object)b == null)
				return false;

			return a.MouseButtons == b.MouseButtons && a.KeyModifiers == b.KeyModifiers;
		}

		public static bool operator !=(MouseButtonInfo a, MouseButtonInfo b) {
			return !(a == b);
		}

		public override bool Equals(object obj) {
			if (obj == null)
				return false;
			if (!(obj is MouseButtonInfo))
				return false;
			return this == (MouseButtonInfo)obj;
		}

		/// <summary>
		/// XOR of both hashes gives equal instances equal hashes, as operator == requires.
		/// </summary>
		public override int GetHashCode() {
			return MouseButtons.GetHashCode() ^ KeyModifiers.GetHashCode();
		}
	}


	[Serializable]
	public sealed class ClickActionBinding {
		public readonly ClickAction ClickAction;
		public readonly MouseClickInfo ClickInfo;

		public ClickActionBinding(ClickAction clickAction, MouseClickInfo clickInfo) {
			ClickAction = clickAction;
			ClickInfo = clickInfo;
		}
	}
}
