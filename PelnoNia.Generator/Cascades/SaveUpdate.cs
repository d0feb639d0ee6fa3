/*
 * Cascade option that reports "save-update" as its CascadeValue and inherits Cascade's ToString,
 * which shows its CascadeText.
 */
namespace PelnoNia.Generator.Cascades {
    public class SaveUpdate : Cascade {
        public SaveUpdate() {
        }

        public override string CascadeText {
            get {
                return "保存/更新(save/update)";
            }
        }

        public override string CascadeValue {
            get {
                return "save-update";
            }
        }
    }
}
