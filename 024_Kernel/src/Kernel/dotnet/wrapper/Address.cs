/*
 * Read-only view of a native address record. Each property applies a Module1 accessor to the
 * handle's pointer and, for text, passes the result through Module1.sku into a new managed string
 * on every read. The ContextClass and ContextProperty attributes attach a translation ID and a
 * default label that reflection code reads through their CreateFrom methods. Fullname and
 * FullnamePartner are the only values built in managed code, each from two name properties.
 * Nothing is cached, so each read reflects the native record at that moment, and a read after
 * Release passes a null pointer to Module1.
 */
using System;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 1, DefaultLabel = "Address")]
    public partial class Address : Kernel.dotnet.AddressHandle
    {
        /// <summary>
        /// Takes the native pointer as given; freeing it is left to the inherited Release.
        /// </summary>
        public unsafe Address(H_Address* t) : base(t)
        {
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Type")]
        public unsafe AddressType Type
        {
            get
            {
                // Module1.sjr returns a pointer whose target is read and cast straight to
                // AddressType, so a value outside the enum's named members passes through
                // unchanged.
                return (AddressType)(*Module1.sjr(pointer));
            }
        }

        [ContextProperty(TranslateID = 3, DefaultLabel = "Street")]
        public unsafe string Street
        {
            get
            {
                // Module1.sjk is applied to the pointer and its result is passed to Module1.sku;
                // new string copies what sku returns, so the returned string does not change if
                // the native record later does.
                return new string(Module1.sku(Module1.sjk(pointer)));
            }
        }

        [ContextProperty(TranslateID = 4, DefaultLabel = "Street add info")]
        public unsafe string StreetAddInfo
        {
            get
            {
                // Same two-step read as Street, with Module1.sjl as the first call.
                return new string(Module1.sku(Module1.sjl(pointer)));
            }
        }

        [ContextProperty(TranslateID = 5, DefaultLabel = "City")]
        public unsafe string City
        {
            get
            {
                return new string(Module1.sku(Module1.sjs(pointer)));
            }
        }

        /// <summary>
        /// Box, ZIPCodeBox and several later properties all carry TranslateID 0, so they share that
        /// ID and differ only by DefaultLabel.
        /// </summary>
        [ContextProperty(TranslateID = 0, DefaultLabel = "Box")]
        public unsafe string Box
        {
            get
            {
                return new string(Module1.sku(Module1.sjo(pointer)));
            }
        }

        /// <summary>
        /// Joins the names with one space only when both are non-empty; otherwise it returns
        /// Lastname if that is non-empty, else Firstname as read. With Firstname "X" and Lastname
        /// "Y" the result is "X Y"; with "" and "Y" it is "Y"; with "X" and "" it is "X"; with both
        /// empty it returns Firstname's value, which is then empty. Each branch reads the
        /// properties again, so one call can fetch each name from native code up to twice.
        /// </summary>
        [ContextProperty(TranslateID = 6, DefaultLabel = "Fullname")]
        public string Fullname
        {
            get
            {
                if (!string.IsNullOrEmpty(Firstname) && !string.IsNullOrEmpty(Lastname))
                {
                    return string.Format("{0} {1}", Firstname, Lastname);
                }

                if (!string.IsNullOrEmpty(Lastname))
                {
                    return Lastname;
                }

                return Firstname;
            }
        }

        [ContextProperty(TranslateID = 7, DefaultLabel = "Firstname")]
        public unsafe string Firstname
        {
            get
            {
                // Read through Module1.sjg and then Module1.sku; Fullname calls this getter again
                // for each test and each use, and every call produces a fresh string.
                return new string(Module1.sku(Module1.sjg(pointer)));
            }
        }

        [ContextProperty(TranslateID = 8, DefaultLabel = "Lastname")]
        public unsafe string Lastname
        {
            get
            {
                // Module1.sje then Module1.sku; an empty or null result makes Fullname fall back
                // to Firstname.
                return new string(Module1.sku(Module1.sje(pointer)));
            }
        }

        [ContextProperty(TranslateID = 9, DefaultLabel = "ZIP code")]
        public unsafe string ZIPCode
        {
            get
            {
                // ZIPCode and ZIPCodeBox use different first calls, sjp and sjq, so the two codes
                // are read independently.
                return new string(Module1.sku(Module1.sjp(pointer)));
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "ZIP code (Box)")]
        public unsafe string ZIPCodeBox
        {
            get
            {
                return new string(Module1.sku(Module1.sjq(pointer)));
            }
        }

        [ContextProperty(TranslateID = 10, DefaultLabel = "Phone number")]
        public unsafe string PhoneNumber
        {
            get
            {
                return new string(Module1.sku(Module1.sjv(pointer)));
            }
        }

        [ContextProperty(TranslateID = 859, DefaultLabel = "Mobile number")]
        public unsafe string MobileNumber
        {
            get
            {
                return new string(Module1.sku(Module1.skb(pointer)));
            }
        }

        [ContextProperty(TranslateID = 11, DefaultLabel = "E-mail")]
        public unsafe string EmailAddress
        {
            get
            {
                // Each e-mail property has its own first call: sjx here and ska for EmailAddress2.
                return new string(Module1.sku(Module1.sjx(pointer)));
            }
        }

        [ContextProperty(TranslateID = 961, DefaultLabel = "E-mail 2")]
        public unsafe string EmailAddress2
        {
            get
            {
                return new string(Module1.sku(Module1.ska(pointer)));
            }
        }

        [ContextProperty(TranslateID = 962, DefaultLabel = "Info n°1")]
        public unsafe string Info1
        {
            get
            {
                // Info1 to Info5 read through the calls ske, skf, skg, skh and ski, one for each
                // slot.
                return new string(Module1.sku(Module1.ske(pointer)));
            }
        }

        [ContextProperty(TranslateID = 963, DefaultLabel = "Info n°2")]
        public unsafe string Info2
        {
            get
            {
                return new string(Module1.sku(Module1.skf(pointer)));
            }
        }

        [ContextProperty(TranslateID = 964, DefaultLabel = "Info n°3")]
        public unsafe string Info3
        {
            get
            {
                return new string(Module1.sku(Module1.skg(pointer)));
            }
        }

        [ContextProperty(TranslateID = 965, DefaultLabel = "Info n°4")]
        public unsafe string Info4
        {
            get
            {
                return new string(Module1.sku(Module1.skh(pointer)));
            }
        }

        [ContextProperty(TranslateID = 966, DefaultLabel = "Info n°5")]
        public unsafe string Info5
        {
            get
            {
                return new string(Module1.sku(Module1.ski(pointer)));
            }
        }

        [ContextProperty(TranslateID = 967, DefaultLabel = "Form of contact")]
        public unsafe string FormOfContact
        {
            get
            {
                // Read through Module1.sji; the partner counterpart, FormOfPartner, uses
                // Module1.sjj.
                return new string(Module1.sku(Module1.sji(pointer)));
            }
        }

        /// <summary>
        /// Same rule as Fullname, applied to FirstnamePartner and LastnamePartner: "X" and "Y" give
        /// "X Y", an empty first name gives the last name, and otherwise the first name is returned
        /// as read, even when it is empty.
        /// </summary>
        [ContextProperty(TranslateID = 968, DefaultLabel = "Fullname (partner)")]
        public string FullnamePartner
        {
            get
            {
                if (!string.IsNullOrEmpty(FirstnamePartner) && !string.IsNullOrEmpty(LastnamePartner))
                {
                    return string.Format("{0} {1}", FirstnamePartner, LastnamePartner);
                }

                if (!string.IsNullOrEmpty(LastnamePartner))
                {
                    return LastnamePartner;
                }

                return FirstnamePartner;
            }
        }

        [ContextProperty(TranslateID = 969, DefaultLabel = "Firstname (partner)")]
        public unsafe string FirstnamePartner
        {
            get
            {
                return new string(Module1.sku(Module1.sjh(pointer)));
            }
        }

        [ContextProperty(TranslateID = 970, DefaultLabel = "Lastname (parter)")]
        public unsafe string LastnamePartner
        {
            get
            {
                return new string(Module1.sku(Module1.sjf(pointer)));
            }
        }

        [ContextProperty(TranslateID = 971, DefaultLabel = "Form of partner")]
        public unsafe string FormOfPartner
        {
            get
            {
                return new string(Module1.sku(Module1.sjj(pointer)));
            }
        }

        [ContextProperty(TranslateID = 972, DefaultLabel = "Internet")]
        public unsafe string Internet
        {
            get
            {
                return new string(Module1.sku(Module1.sjy(pointer)));
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Country")]
        public unsafe string Country
        {
            get
            {
                // Country, CountryAlpha2 and CountryCode come from three separate calls, sjm, sjn
                // and sjt, and none is derived from another here.
                return new string(Module1.sku(Module1.sjm(pointer)));
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Country (Alpha-2)")]
        public unsafe string CountryAlpha2
        {
            get
            {
                return new string(Module1.sku(Module1.sjn(pointer)));
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Country Code")]
        public unsafe string CountryCode
        {
            get
            {
                return new string(Module1.sku(Module1.sjt(pointer)));
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "STD Code")]
        public unsafe string STDCode
        {
            get
            {
                // Module1.sju then sku; nothing here combines it with CountryCode.
                return new string(Module1.sku(Module1.sju(pointer)));
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Supplier")]
        public unsafe string Supplier
        {
            get
            {
                // Supplier is text read through Module1.skp; Discount below is the one numeric
                // value in this class.
                return new string(Module1.sku(Module1.skp(pointer)));
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Discount")]
        public unsafe double Discount
        {
            get
            {
                // Module1.sjc returns the double directly, with no dereference or string
                // conversion, so no scaling happens in managed code.
                return Module1.sjc(pointer);
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Com@lu ID")]
        public unsafe string ComaluID
        {
            get
            {
                return new string(Module1.sku(Module1.skc(pointer)));
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Com@lu Address")]
        public unsafe string ComaluAddress
        {
            get
            {
                return new string(Module1.sku(Module1.skd(pointer)));
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Remark")]
        public unsafe string Remark
        {
            get
            {
                return new string(Module1.sku(Module1.sjz(pointer)));
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Fax")]
        public unsafe string Fax
        {
            get
            {
                // Module1.sjw then sku, a separate call from the sjv used by PhoneNumber.
                return new string(Module1.sku(Module1.sjw(pointer)));
            }
        }
    }
}
