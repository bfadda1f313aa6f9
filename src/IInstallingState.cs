/*
 * A component under a part that must know when the part is being oriented before it is installed
 * (for example fixed power-supply cables, which lie differently while the part is turned).
 */
public interface IInstallingState
{
    void SetInstalling(bool installing);
}
