/*
 * Plain data types that describe a component by id, type, a changeable flag and a list of named
 * integer criteria. Each type has a copy constructor, and copying a component also copies each of
 * its criteria.
 */
namespace Telvedor.Common.DidRom.DescriptorTypes;

public class ComponentDescriptor
{
    public string Id { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;

    public bool Changeable { get; set; } = false;

    public List<CriterionDescriptor> Criteria { get; set; } = new List<CriterionDescriptor>();

    public ComponentDescriptor()
    {
    }

    public ComponentDescriptor(ComponentDescriptor copyObject)
    {
        Id = copyObject.Id;
        Type = copyObject.Type;
        // Each criterion is cloned rather than shared, so the copy's list and its entries can be
        // edited without touching the source object.
        foreach (var criterion in copyObject.Criteria)
        {
            Criteria.Add(new CriterionDescriptor(criterion));
        }
        Changeable = copyObject.Changeable;
    }
}

public class CriterionDescriptor
{
    public string Name { get; set; } = string.Empty;

    public int Value { get; set; } = -1;

    public CriterionDescriptor()
    {
    }

    public CriterionDescriptor(CriterionDescriptor copyObject)
    {
        Name = copyObject.Name;
        Value = copyObject.Value;
    }
}
