namespace Telvedor.Configuration.ConfigSource
{
    /// <summary>
    /// Marks a configuration source that supplies the range topology.
    /// </summary>
    public interface ITopologyConfigSource
    {
    }
}
