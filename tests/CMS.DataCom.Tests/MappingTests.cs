/*
 * Covers configuration and value mapping. Attribute mappings are serialized into settings keys, a
 * site-prefixed key per site and an unprefixed global one, and read back through GetConfiguration.
 * The company API flag sets how many company attributes are exposed. Mappers turn entity attribute
 * values into form values according to the target field's data type. The remaining tests check
 * date parsing with zone abbreviations, the helper's display names and Contact.MergeWith.
 */
using System;
using System.Linq;

using CMS.DataCom;
using CMS.FormEngine;
using CMS.SettingsProvider;
using Xunit;

// The host stand-in keeps its settings and context in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MappingTests
{
    /// <summary>
    /// Builds entity info from every public property, unlike the helper's contact info, which
    /// leaves ContactId out.
    /// </summary>
    private static EntityInfo AllAttributes(Type type)
    {
        return new EntityInfo(type.GetProperties().Select(x => new EntityAttributeInfo(x)));
    }

    private static FormFieldInfo Field(FormFieldDataTypeEnum dataType)
    {
        return new FormFieldInfo { Name = "Field", DataType = dataType };
    }

    [Fact]
    public void ContactMappingIsReadPerSiteAndGlobally()
    {
        var serializer = new EntityMappingSerializer();
        var entityInfo = DataComHelper.GetContactEntityInfo();
        var formInfo = DataComHelper.GetContactFormInfo();
        var siteMapping = new EntityMapping();
        siteMapping.Add(entityInfo.GetAttributeInfo("FirstName"), formInfo.GetFormField("ContactFirstName"));
        siteMapping.Add(entityInfo.GetAttributeInfo("Country"), formInfo.GetFormField("ContactCountryID"));
        var globalMapping = new EntityMapping();
        globalMapping.Add(entityInfo.GetAttributeInfo("LastName"), formInfo.GetFormField("ContactLastName"));
        // Site ID 1 reads the key prefixed with its code name, site 0 the unprefixed global key;
        // site 2 has no key of its own here and gets an empty mapping, not the global one.
        SettingsKeyProvider.SetValue("CorporateSite.CMSDataComContactMapping", serializer.SerializeEntityMapping(siteMapping));
        SettingsKeyProvider.SetValue("CMSDataComContactMapping", serializer.SerializeEntityMapping(globalMapping));

        var site = DataComHelper.GetConfiguration(1).GetContactMapping();
        Assert.Equal(2, site.Items.Length);
        Assert.Equal("Country", site.GetItem("ContactCountryID").EntityAttributeName);
        Assert.Equal("LastName", DataComHelper.GetConfiguration(0).GetContactMapping().Items.Single().EntityAttributeName);
        Assert.Empty(DataComHelper.GetConfiguration(2).GetContactMapping().Items);
        // A serialize, unserialize and serialize round trip must give the same text as one
        // serialization.
        Assert.Equal(serializer.SerializeEntityMapping(siteMapping), serializer.SerializeEntityMapping(serializer.UnserializeEntityMapping(serializer.SerializeEntityMapping(siteMapping))));
    }

    [Theory]
    [InlineData("True", true)]
    [InlineData("on", true)]
    [InlineData("YES", true)]
    [InlineData("1", false)]
    [InlineData(null, false)]
    public void CompanyApiFlagTakesTrueOnAndYes(string value, bool enabled)
    {
        // AppSettings is static, which is why parallel test runs are disabled; "True", "on" and
        // "YES" enable the flag regardless of case, while "1" and a missing value do not.
        SettingsHelper.AppSettings["CMSDataComCompanyApiEnabled"] = value;
        var configuration = DataComHelper.GetConfiguration(1);

        Assert.Equal(enabled, configuration.IsCompanyApiEnabled());
        // Enabled, the company entity info has 23 attributes; otherwise 5.
        Assert.Equal(enabled ? 23 : 5, DataComHelper.GetCompanyEntityInfo(configuration).Items.Length);
    }

    [Fact]
    public void MappersGiveFormValuesForCompatibleFields()
    {
        var formatter = DataComHelper.GetEntityAttributeFormatter();
        var contacts = DataComHelper.GetContactAttributeMapperFactory();
        var companies = DataComHelper.GetCompanyAttributeMapperFactory();
        var contactInfo = AllAttributes(typeof(Contact));
        var companyInfo = AllAttributes(typeof(Company));
        var contact = new Contact { ContactId = 7, CompanyName = "Acme", Graveyarded = true, Country = "United States", State = "CA", lastModificationDateTimeText = "2012-03-27 12:04:33 EST" };
        var company = new Company { FortuneRank = 0, EmployeeCount = 5, Revenue = 1.5m, ActiveContactCount = 0, Country = "Canada", State = "ON" };
        // Each call builds a fresh mapper for the named attribute over all of the type's
        // properties.
        Func<string, FormFieldInfo, object> contactValue = (name, field) => contacts.CreateEntityAttributeMapper(name, contactInfo).GetFormFieldValue(field, contact, formatter);
        Func<string, FormFieldInfo, object> companyValue = (name, field) => companies.CreateEntityAttributeMapper(name, companyInfo).GetFormFieldValue(field, company, formatter);

        Assert.Equal("Acme", contactValue("CompanyName", Field(FormFieldDataTypeEnum.Text)));
        // A value that does not fit the field's data type gives null: text into Integer, the long
        // ContactId into Integer.
        Assert.Null(contactValue("CompanyName", Field(FormFieldDataTypeEnum.Integer)));
        Assert.Equal(7L, contactValue("ContactId", Field(FormFieldDataTypeEnum.LongInteger)));
        Assert.Null(contactValue("ContactId", Field(FormFieldDataTypeEnum.Integer)));
        Assert.Equal(true, contactValue("Graveyarded", Field(FormFieldDataTypeEnum.BooleanCheckBox)));
        // A boolean goes to a checkbox field as true, but to a text field as the resource string
        // "general.yes".
        Assert.Equal("general.yes", contactValue("Graveyarded", Field(FormFieldDataTypeEnum.Text)));
        Assert.Null(contactValue("Owned", Field(FormFieldDataTypeEnum.Boolean)));
        // "EST" is read as UTC-5, so 12:04:33 becomes 17:04:33 UTC.
        Assert.Equal(new DateTime(2012, 3, 27, 17, 4, 33, DateTimeKind.Utc), ((DateTime)contactValue("LastModificationDateTime", Field(FormFieldDataTypeEnum.DateTime))).ToUniversalTime());
        // A FortuneRank of 0 gives null, while an ActiveContactCount of 0 stays 0.
        Assert.Null(companyValue("FortuneRank", Field(FormFieldDataTypeEnum.Integer)));
        Assert.Equal(5, companyValue("EmployeeCount", Field(FormFieldDataTypeEnum.Integer)));
        Assert.Equal(0, companyValue("ActiveContactCount", Field(FormFieldDataTypeEnum.Integer)));
        Assert.Equal(1.5m, companyValue("Revenue", Field(FormFieldDataTypeEnum.DecimalNumber)));
        // An unknown attribute name yields no mapper at all.
        Assert.Null(contacts.CreateEntityAttributeMapper("Unknown", contactInfo));

        var countryField = Field(FormFieldDataTypeEnum.Integer);
        // With a state field attached, the country value becomes "Country;State" in full names,
        // e.g. "United States" and "CA" give "USA;California".
        countryField.Settings["DataCom.StateField"] = Field(FormFieldDataTypeEnum.Integer);
        Assert.Equal("USA;California", contactValue("Country", countryField));
        Assert.Equal("Canada;Ontario", companyValue("Country", countryField));
        // Without a state field, a text field gets the raw country and an Integer field the
        // country ID 1; the display value joins country and state with ", ".
        Assert.Equal("United States", contactValue("Country", Field(FormFieldDataTypeEnum.Text)));
        Assert.Equal(1, contactValue("Country", Field(FormFieldDataTypeEnum.Integer)));
        Assert.Equal("United States, CA", contacts.CreateEntityAttributeMapper("Country", contactInfo).GetEntityAttributeDisplayValue(contact, formatter));
        contact.Country = "Atlantis";
        // A country the mapper cannot resolve gives null for the combined value.
        Assert.Null(contactValue("Country", countryField));
    }

    [Fact]
    public void ServiceDatesNeedAKnownZone()
    {
        // "PST" is UTC-8, so 06:04:33 becomes 14:04:33 UTC; an abbreviation the parser does not
        // know, like CET, throws a plain Exception.
        Assert.Equal(new DateTime(2012, 3, 27, 14, 4, 33, DateTimeKind.Utc), DateTimeParser.Parse("2012-03-27 06:04:33 PST").ToUniversalTime());
        Assert.Throws<Exception>(() => DateTimeParser.Parse("2012-03-27 06:04:33 CET"));
    }

    [Fact]
    public void EntityInfoAndMergeUseTheDisplayNamesAndFillGaps()
    {
        Assert.Equal("{$datacom.contact.firstname$}", DataComHelper.GetContactEntityInfo().GetAttributeInfo("FirstName").DisplayName);
        Assert.Null(DataComHelper.GetContactEntityInfo().GetAttributeInfo("ContactId"));

        var contact = new Contact { FirstName = "Alice", LastName = "" };
        // The merge keeps the non-empty first name, fills the empty last name from the other
        // contact and takes its modification date.
        contact.MergeWith(new Contact { FirstName = "Bob", LastName = "Smith", lastModificationDateTimeText = "2012-03-27 12:04:33 EST" });
        Assert.Equal("Alice", contact.FirstName);
        Assert.Equal("Smith", contact.LastName);
        Assert.NotNull(contact.LastModificationDateTime);
    }
}
