/*
 * Builds one CSV row for a single MAPI contact, with a column layout picked by an integer type
 * code from 1 to 4. Each branch appends columns in a fixed order. Each contact field is wrapped in
 * double quotes and followed by a comma, and unused slots are written as empty quoted or bare
 * columns. Reads that may throw sit in try blocks whose catch writes blank columns, so a contact
 * with missing sub-objects still yields a row. The method reads only its arguments and the local
 * string, touches no form state, and returns the row text with no line terminator.
 */
using System.Windows.Forms;

namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Returns the row for contactobj in layout type (1 to 4); any other type value matches no
        /// branch and returns an empty string. Row widths are fixed per layout: type 1 gives 78
        /// columns, type 2 gives 33, type 3 gives 29 and type 4 gives 54. Every column, the last
        /// one included, is followed by a comma, so a row always ends with a comma. Columns are
        /// counted from 1 in the comments below.
        /// </summary>
        private string ExportMAPIContact_CSV(Aspose.Email.Mapi.MapiContact contactobj, int type)
        {
            // The result starts empty and only grows by appending, so whatever has been appended
            // when the outer catch fires is what gets returned.
            string str = string.Empty;
            try
            {
                // The quote and separator are chars, but each append starts with the string str,
                // so the + operators are string concatenations from the left. If an expression
                // began with c + c, the two chars would be added as numbers instead.
                char c = '"';
                char c1 = ',';
                // Type 4 layout, 54 columns: names, emails, phones, job title and company, then
                // work and home addresses, then 23 trailing blank columns.
                if (type == 4)
                {
                    // Columns 1 to 4 are given, middle, surname and nickname. A null string
                    // property concatenates as nothing, so GivenName "Ann" with no middle name
                    // produces "Ann","", as the first two columns. An exception only occurs when a
                    // parent object such as NameInfo cannot be read.
                    try
                    {
                        str = str + c + contactobj.NameInfo.GivenName + c + c1;
                        str = str + c + contactobj.NameInfo.MiddleName + c + c1;
                        str = str + c + contactobj.NameInfo.Surname + c + c1;
                        str = str + c + contactobj.NameInfo.Nickname + c + c1;
                    }
                    catch
                    {
                        // The catch appends one quoted blank per field in the try block, four
                        // here, as a "", column each.
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 5 is the first email. If Email1 is null, reading EmailAddress
                        // throws, and the catch writes "", in its place.
                        str = str + c + contactobj.ElectronicAddresses.Email1.EmailAddress + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 6 is a fixed blank. Appending a constant cannot fail on contact
                        // data, so both paths write the same empty quoted column. Columns 7 and 8
                        // below follow the same pattern.
                        str = str + c + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        str = str + c + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        str = str + c + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 9 is the home phone and column 10 the business phone, each read
                        // from the Telephones object.
                        str = str + c + contactobj.Telephones.HomeTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        str = str + c + contactobj.Telephones.BusinessTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 11 takes the business fax from ElectronicAddresses rather than
                        // from Telephones, and it goes blank when BusinessFax is absent.
                        str = str + c + contactobj.ElectronicAddresses.BusinessFax.FaxNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 12 and 13 are the mobile and other phone numbers.
                        str = str + c + contactobj.Telephones.MobileTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        str = str + c + contactobj.Telephones.OtherTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 14 is a fixed blank.
                        str = str + c + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 15 is the default email address. It can hold the same address
                        // already written in column 5 if the contact's default is Email1.
                        str = str + c + contactobj.ElectronicAddresses.DefaultEmailAddress.EmailAddress + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 16 and 17 are the second and third emails. Each has its own try,
                        // so a missing Email2 does not blank Email3.
                        str = str + c + contactobj.ElectronicAddresses.Email2.EmailAddress + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        str = str + c + contactobj.ElectronicAddresses.Email3.EmailAddress + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 18 and 19 are fixed blanks.
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 20 and 21 hold job title and then company name. This order
                        // differs from layouts 1 and 3, which put the company first.
                        str = str + c + contactobj.ProfessionalInfo.Title + c + c1;
                        str = str + c + contactobj.ProfessionalInfo.CompanyName + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 22 to 26 are the work address, city, state, postal code and
                        // country. This layout reads the Address property, while layouts 1 and 3
                        // read Street for the street slot. A missing WorkAddress blanks all five.
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.Address + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.City + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.StateOrProvince + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.PostalCode + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.Country + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 27 to 31 are the home address in the same field order as the
                        // work block.
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.Address + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.City + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.StateOrProvince + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.PostalCode + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.Country + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    // Columns 32 and 33 are quoted blanks, followed by 21 bare commas for columns
                    // 34 to 54. A bare comma and "", both yield an empty field to a CSV reader.
                    str = str + c + c + c1;
                    str = str + c + c + c1;
                    // Each bare append adds one unquoted empty column and nothing else.
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                }
                else if (type == 3)
                {
                    // Type 3 layout, 29 columns, ending with notes.
                    try
                    {
                        // Columns 1 to 5 are given name, surname, middle name, display name and
                        // nickname. Surname comes before the middle name here, unlike layouts 1
                        // and 4.
                        str = str + c + contactobj.NameInfo.GivenName + c + c1;
                        str = str + c + contactobj.NameInfo.Surname + c + c1;
                        str = str + c + contactobj.NameInfo.MiddleName + c + c1;
                        str = str + c + contactobj.NameInfo.DisplayName + c + c1;
                        str = str + c + contactobj.NameInfo.Nickname + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 6 is the first email.
                        str = str + c + contactobj.ElectronicAddresses.Email1.EmailAddress + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 7 to 11 are home street, city, postal code, state and country.
                        // The postal code precedes the state in this layout, and the work block at
                        // columns 16 to 20 repeats that order.
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.Street + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.City + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.PostalCode + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.StateOrProvince + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.Country + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 12 is the home phone.
                        str = str + c + contactobj.Telephones.HomeTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 13 takes the fax from HomeFax. This is the only layout that reads
                        // HomeFax; the others read BusinessFax.
                        str = str + c + contactobj.ElectronicAddresses.HomeFax.FaxNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 14 is the mobile phone.
                        str = str + c + contactobj.Telephones.MobileTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 15 is a fixed blank placed between the home and work groups.
                        str = str + c + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 16 to 20 are the work street, city, postal code, state and
                        // country, and the catch blanks all five.
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.Street + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.City + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.PostalCode + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.StateOrProvince + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.Country + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 21 is a fixed blank.
                        str = str + c + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 22 and 23 are the business phone and business fax.
                        str = str + c + contactobj.Telephones.BusinessTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        str = str + c + contactobj.ElectronicAddresses.BusinessFax.FaxNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 24 is the pager number, which only this layout writes.
                        str = str + c + contactobj.Telephones.PagerTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 25 to 27 hold company name, job title and department.
                        str = str + c + contactobj.ProfessionalInfo.CompanyName + c + c1;
                        str = str + c + contactobj.ProfessionalInfo.Title + c + c1;
                        str = str + c + contactobj.ProfessionalInfo.DepartmentName + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    // Column 28 is a bare blank, so notes land in column 29.
                    str = str + c1;
                    try
                    {
                        // Notes are the last column. The text goes between the quote marks with
                        // each quote mark doubled; null notes throw and give a blank column.
                        str = str + c + contactobj.PersonalInfo.Notes.Replace("\"", "\"\"") + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                }
                else if (type == 2)
                {
                    // Type 2 layout, 33 columns: names, two emails, phones, home and work
                    // addresses, job details and notes.
                    try
                    {
                        // Columns 1 to 4 are given name, surname, display name and nickname. This
                        // layout writes no middle name.
                        str = str + c + contactobj.NameInfo.GivenName + c + c1;
                        str = str + c + contactobj.NameInfo.Surname + c + c1;
                        str = str + c + contactobj.NameInfo.DisplayName + c + c1;
                        str = str + c + contactobj.NameInfo.Nickname + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 5 and 6 are the first and second emails, each guarded on its
                        // own.
                        str = str + c + contactobj.ElectronicAddresses.Email1.EmailAddress + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        str = str + c + contactobj.ElectronicAddresses.Email2.EmailAddress + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 7 is a fixed blank.
                        str = str + c + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 8 and 9 are the business phone and then the home phone. Both
                        // read from Telephones, so if that object is missing the catch writes two
                        // blanks.
                        str = str + c + contactobj.Telephones.BusinessTelephoneNumber + c + c1;
                        str = str + c + contactobj.Telephones.HomeTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 10 is the business fax.
                        str = str + c + contactobj.ElectronicAddresses.BusinessFax.FaxNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 11 is a fixed blank.
                        str = str + c + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 12 is the mobile phone.
                        str = str + c + contactobj.Telephones.MobileTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 13 to 17 are the home address, city, state, postal code and
                        // country. The home block comes before the work block here, the reverse of
                        // layout 4.
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.Address + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.City + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.StateOrProvince + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.PostalCode + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.Country + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 18 to 22 are the work address in the same field order.
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.Address + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.City + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.StateOrProvince + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.PostalCode + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.Country + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 23 to 25 hold title, department and company.
                        str = str + c + contactobj.ProfessionalInfo.Title + c + c1;
                        str = str + c + contactobj.ProfessionalInfo.DepartmentName + c + c1;
                        str = str + c + contactobj.ProfessionalInfo.CompanyName + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    // Seven bare blanks fill columns 26 to 32.
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    try
                    {
                        // Column 33 is notes.
                        str = str + c + contactobj.PersonalInfo.Notes.Replace("\"", "\"\"") + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                }
                else if (type == 1)
                {
                    // Type 1 layout, 78 columns. It is the widest, and most of its slots are bare
                    // blanks between the few fields it fills.
                    try
                    {
                        // Columns 1 to 5 are the name prefix, given name, middle name, surname and
                        // generation.
                        str = str + c + contactobj.NameInfo.DisplayNamePrefix + c + c1;
                        str = str + c + contactobj.NameInfo.GivenName + c + c1;
                        str = str + c + contactobj.NameInfo.MiddleName + c + c1;
                        str = str + c + contactobj.NameInfo.Surname + c + c1;
                        str = str + c + contactobj.NameInfo.Generation + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Columns 6 to 8 hold company, department and job title.
                        str = str + c + contactobj.ProfessionalInfo.CompanyName + c + c1;
                        str = str + c + contactobj.ProfessionalInfo.DepartmentName + c + c1;
                        str = str + c + contactobj.ProfessionalInfo.Title + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 9 is the work street. It is read separately from city and the
                        // others, so two bare blanks (columns 10 and 11) can sit between them.
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.Street + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    str = str + c1;
                    str = str + c1;
                    try
                    {
                        // Columns 12 to 15 are the work city, state, postal code and country.
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.City + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.StateOrProvince + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.PostalCode + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.WorkAddress.Country + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    try
                    {
                        // Column 16 is the home street, then bare columns 17 and 18, then home
                        // city to country in columns 19 to 22.
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.Street + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    str = str + c1;
                    str = str + c1;
                    try
                    {
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.City + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.StateOrProvince + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.PostalCode + c + c1;
                        str = str + c + contactobj.PhysicalAddresses.HomeAddress.Country + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                        str = str + c + c + c1;
                    }
                    // Eight bare blanks fill columns 23 to 30.
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    try
                    {
                        // Column 31 is the business fax, which comes before the business phone in
                        // column 32.
                        str = str + c + contactobj.ElectronicAddresses.BusinessFax.FaxNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    try
                    {
                        str = str + c + contactobj.Telephones.BusinessTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    // Five bare blanks fill columns 33 to 37.
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    try
                    {
                        // Column 38 is the home phone, followed by bare columns 39 and 40.
                        str = str + c + contactobj.Telephones.HomeTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    str = str + c1;
                    str = str + c1;
                    try
                    {
                        // Column 41 is the mobile phone.
                        str = str + c + contactobj.Telephones.MobileTelephoneNumber + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    // Seven bare blanks fill columns 42 to 48.
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c + c + c1;
                    str = str + c + ("") + c + c1;
                    // Columns 51 and 52 are bare, column 53 is a quoted blank, and columns 54 to
                    // 57 are bare.
                    str = str + c1;
                    str = str + c1;
                    str = str + c + ("") + c + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    try
                    {
                        // Column 58 is the first email.
                        str = str + c + contactobj.ElectronicAddresses.Email1.EmailAddress + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    // Columns 59 and 60 are quoted blanks, then six bare blanks fill columns 61 to
                    // 66.
                    str = str + c + ("") + c + c1;
                    str = str + c + c + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    try
                    {
                        // Column 67 is the gender, written as the text that concatenation gives
                        // for the Gender value.
                        str = str + c + contactobj.PersonalInfo.Gender + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                    // Ten bare blanks fill columns 68 to 77.
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    str = str + c1;
                    try
                    {
                        // Column 78, the last, is notes.
                        str = str + c + contactobj.PersonalInfo.Notes.Replace("\"", "\"\"") + c + c1;
                    }
                    catch
                    {
                        str = str + c + c + c1;
                    }
                }
            }
            catch
            {
            }
            // Returns the row with its trailing comma and no line terminator. The result is empty
            // for an unrecognised type.
            return str;
        }
    }
}
