/*
 * Wraps a parameterless Callback so it can subscribe to events that pass a field name and value,
 * or a tile index; the arguments are dropped and the callback runs. Enums list field input kinds
 * and window modes.
 */
using UnityEngine;

namespace CompilerGenerated {
	/// <summary>
	/// The parameterless callback that the adapters below wrap.
	/// </summary>
	internal delegate void Callback();

	[System.Serializable]
	internal sealed class FieldChangeAdapter {
		protected Callback target;
		
		public FieldChangeAdapter(Callback from) {
			this.target = from;
		}
		
		public void Invoke(string fieldName, string value) {
			target.Invoke();
		}
		
		/// <summary>
		/// Each call makes a new adapter, so adapting one callback twice yields unequal delegates;
		/// keep the returned delegate to unsubscribe it.
		/// </summary>
		public static System.Action<string, string> Adapt(Callback from) {
			return new System.Action<string, string>(new FieldChangeAdapter(from).Invoke);
		}
	}
	[System.Serializable]
	internal sealed class TileSelectAdapter {
		protected Callback target;
		
		public TileSelectAdapter(Callback from) {
			this.target = from;
		}
		
		/// <summary>
		/// The selected index is ignored.
		/// </summary>
		public void Invoke(int selectedTile) {
			target.Invoke();
		}
		
		public static System.Action<int> Adapt(Callback from) {
			return new System.Action<int>(new TileSelectAdapter(from).Invoke);
		}
	}
}

[System.Serializable]
public enum eFieldType {
	Normal,
	Required,
	Email,
	RequiredEmail,
	Verify,
	ReadOnly,
}

[System.Serializable]
public enum eWindowMode {
	Choice,
	Login,
	Create,
	Details,
	Waiting,
}
