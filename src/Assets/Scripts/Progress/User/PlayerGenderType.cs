/*
 * Player gender choice; Male is value zero, so it is the default.
 */
using Assets.scripts.Constants;

namespace Assets.Scripts.Progress.User {
    public enum PlayerGenderType {
        Male,
        Female
    }
}
