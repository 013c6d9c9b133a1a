/*
 * Fluent contract for composing a topic from domain, data-model and filter parts.
 */
namespace NorroZa.Common.Topic;

public interface IBravorioTopicBuilder
{
    IBravorioTopicBuilder WithDomain(string domain);

    IBravorioTopicBuilder WithDataModel(string dataModel);

    IBravorioTopicBuilder WithFilter(string filter);

    string Build();
}
