// Stands in for Soomla's SoomlaEntity: the id, name and description of a store entity; entities with one id are equal.
namespace Soomla {
	public abstract class SoomlaEntity {
		public string ID;
		public string Name;
		public string Description;

		protected SoomlaEntity(string name, string description, string id) {
			Name = name;
			Description = description;
			ID = id;
		}

		public static bool operator ==(SoomlaEntity a, SoomlaEntity b) {
			if ((object) a == null || (object) b == null) {
				return (object) a == (object) b;
			}
			return a.ID == b.ID;
		}

		public static bool operator !=(SoomlaEntity a, SoomlaEntity b) {
			return !(a == b);
		}

		public override bool Equals(object obj) {
			return this == obj as SoomlaEntity;
		}

		public override int GetHashCode() {
			return ID == null ? 0 : ID.GetHashCode();
		}
	}
}
