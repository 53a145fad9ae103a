// Stand-in for Aspose.Email's contact, calendar and task items, filled from a .msg by MsgReader.
using System;
using Aspose.Email.Calendar;
using MsgStorage = MsgReader.Outlook.Storage;

namespace Aspose.Email.Mapi
{
    public class MapiContactNamePropertySet
    {
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Nickname { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string Title { get; set; }
        public string Assistant { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
        public string StateOrProvince { get; set; }
        public string Street { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress HomeAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress WorkAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress OtherAddress { get; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; } = new MapiContactElectronicAddress();
    }

    public class MapiContactTelephonePropertySet
    {
        public string AssistantTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }

    public class MapiContact : IMapiMessageItem
    {
        public MapiContactNamePropertySet NameInfo { get; } = new MapiContactNamePropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; } = new MapiContactProfessionalPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; } = new MapiContactTelephonePropertySet();
        public string Body { get; set; }

        internal static MapiContact FromMsg(MsgStorage.Message msg)
        {
            MapiContact contact = new MapiContact { Body = msg.BodyText };
            MsgStorage.Contact c = msg.Contact;
            if (c == null)
            {
                return contact;
            }
            MapiContactNamePropertySet name = contact.NameInfo;
            name.DisplayName = c.DisplayName;
            name.GivenName = c.GivenName;
            name.MiddleName = c.MiddleName;
            name.Surname = c.SurName;
            name.Initials = c.Initials;
            MapiContactProfessionalPropertySet work = contact.ProfessionalInfo;
            work.CompanyName = c.Company;
            work.DepartmentName = c.Department;
            work.Profession = c.Profession;
            work.Title = c.Function;
            work.Assistant = c.AssistantName;
            contact.PersonalInfo.BusinessHomePage = c.BusinessHomePage;
            contact.PersonalInfo.SpouseName = c.SpouseName;
            SetAddress(contact.PhysicalAddresses.HomeAddress, c.HomeAddress, c.HomeAddressStreet, c.HomeAddressCity, c.HomeAddressState, c.HomeAddressPostalCode, c.HomeAddressCountry);
            SetAddress(contact.PhysicalAddresses.WorkAddress, c.WorkAddress, c.BusinessAddressStreet, c.BusinessAddressCity, c.BusinessAddressState, c.BusinessAddressPostalCode, c.BusinessAddressCountry);
            SetAddress(contact.PhysicalAddresses.OtherAddress, c.OtherAddress, c.OtherAddressStreet, c.OtherAddressCity, c.OtherAddressState, c.OtherAddressPostalCode, c.OtherAddressCountry);
            MapiContactElectronicAddressPropertySet electronic = contact.ElectronicAddresses;
            electronic.Email1.DisplayName = c.Email1DisplayName;
            electronic.Email1.EmailAddress = c.Email1EmailAddress;
            electronic.Email2.DisplayName = c.Email2DisplayName;
            electronic.Email2.EmailAddress = c.Email2EmailAddress;
            electronic.Email3.DisplayName = c.Email3DisplayName;
            electronic.Email3.EmailAddress = c.Email3EmailAddress;
            electronic.HomeFax.FaxNumber = c.HomeFaxNumber;
            electronic.BusinessFax.FaxNumber = c.BusinessFaxNumber;
            MapiContactTelephonePropertySet phones = contact.Telephones;
            phones.AssistantTelephoneNumber = c.AssistantTelephoneNumber;
            phones.Business2TelephoneNumber = c.BusinessTelephoneNumber2;
            phones.BusinessTelephoneNumber = c.BusinessTelephoneNumber;
            phones.CallbackTelephoneNumber = c.CallbackTelephoneNumber;
            phones.CarTelephoneNumber = c.CarTelephoneNumber;
            phones.CompanyMainTelephoneNumber = c.CompanyMainTelephoneNumber;
            phones.Home2TelephoneNumber = c.HomeTelephoneNumber2;
            phones.HomeTelephoneNumber = c.HomeTelephoneNumber;
            phones.IsdnNumber = c.ISDNNumber;
            phones.MobileTelephoneNumber = c.CellularTelephoneNumber;
            phones.OtherTelephoneNumber = c.OtherTelephoneNumber;
            phones.PagerTelephoneNumber = c.BeeperTelephoneNumber;
            phones.PrimaryTelephoneNumber = c.PrimaryTelephoneNumber;
            phones.RadioTelephoneNumber = c.RadioTelephoneNumber;
            phones.TelexNumber = c.TelexNumber;
            phones.TtyTddPhoneNumber = c.TextTelephone;
            return contact;
        }

        private static void SetAddress(MapiContactPhysicalAddress target, string address, string street, string city, string state, string postalCode, string country)
        {
            target.Address = address;
            target.Street = street;
            target.City = city;
            target.StateOrProvince = state;
            target.PostalCode = postalCode;
            target.Country = country;
        }

        public void Save(string fileName, ContactSaveFormat format)
        {
            throw new NotSupportedException("Issue C: vCard files.");
        }
    }

    public class MapiCalendar : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string Location { get; set; }
        public string Body { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public MapiAttachmentCollection Attachments { get; internal set; } = new MapiAttachmentCollection();

        public void Save(string fileName, AppointmentSaveFormat format)
        {
            throw new NotSupportedException("Issue C: iCalendar files.");
        }
    }

    public class MapiTask : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? DueDate { get; set; }
        public MapiAttachmentCollection Attachments { get; internal set; } = new MapiAttachmentCollection();
    }
}
