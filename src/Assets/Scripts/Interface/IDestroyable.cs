namespace Assets.scripts.Interface {
    /// <summary>
    /// Objects that can drop their own instance.
    /// </summary>
    public interface IDestroyable {
        void DestroyInstance();
    }
}
