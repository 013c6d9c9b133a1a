/*
 * Fluent builder that assembles a slash-separated topic from domain, data-model and filter
 * segments. Each With call appends one segment and returns the same builder so that calls chain,
 * and Build groups segments by kind, not by call order.
 */
using System.Text;

namespace NorroZa.Common.Topic;

public class BravorioTopicBuilder : IBravorioTopicBuilder
{
    private readonly List<string> _domain;
    private readonly List<string> _datamodel;
    private readonly List<string> _filter;
    
    public BravorioTopicBuilder()
    {
        _domain = new List<string>();
        _datamodel = new List<string>();
        _filter = new List<string>();
    }

    public IBravorioTopicBuilder WithDomain(string domain)
    {
        _domain.Add(domain);
        return this;
    }

    public IBravorioTopicBuilder WithDataModel(string datamodel)
    {
        _datamodel.Add(datamodel);
        return this;
    }
    
    public IBravorioTopicBuilder WithFilter(string filter)
    {
        _filter.Add(filter);
        return this;
    }

    /// <summary>
    /// Example: WithFilter("c").WithDomain("a").WithDataModel("b") produces "a/b/c/", which the
    /// trim turns into "a/b/c". An empty middle segment leaves "a//c". The lists are never cleared,
    /// so calling Build again includes every segment added so far.
    /// </summary>
    public string Build()
    {
        var sb = new StringBuilder();

        foreach (var entry in _domain)
        {
            sb.Append(entry);
            sb.Append("/");
        }
        
        foreach (var entry in _datamodel)
        {
            sb.Append(entry);
            sb.Append("/");
        }
        
        foreach (var entry in _filter)
        {
            sb.Append(entry);
            sb.Append("/");
        }

        return sb.ToString().Trim(new[] {'/'});
    }
}
