/*
 * Builds a pain.001 credit-transfer XML document from a PaymentContainer and writes it to a file.
 * CreateXml fills one group header and one payment-information block from the container, then
 * appends one transaction element per PaymentRecord to that block. Elements are first built
 * without a namespace and moved into the document namespace in a final pass. SaveXmlAsFile is
 * separate, so a caller creates the document and then saves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Linq;
using System.Xml;

namespace UtilitiesCore
{
    /// <summary>
    /// Teilimplementation ISO 20022 Standard.  
    /// </summary>   
    public class DtaXmlCreator
    {
        /// <summary>
        /// One Random instance per creator supplies the message and transaction ids across calls.
        /// </summary>
        Random _rnd { get; set; }
        public DtaXmlCreator()
        {
            _rnd = new Random();
        }

        #region public API

        public XDocument CreateXml(PaymentContainer container)
        {
            Byte[] b = new Byte[12];
            _rnd.NextBytes(b);
            // 12 random bytes give a 24-character hex string, used as both MsgId and PmtInfId.
            string randomIdRoot = BitConverter.ToString(b).Replace("-", "");

            XNamespace ns = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");
            XNamespace ns2 = XNamespace.Get("http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd");

            // NbOfTxs and CtrlSum are copied from NumTrx and TrxSum as given, not counted or
            // summed from Payments, so the caller must keep them consistent with the records.
            // Amounts use two decimals and the invariant culture, so the separator is a dot;
            // BtchBookg is true and the execution date comes from Valuta.
            XDocument dta = new XDocument(
                new XDeclaration("1.0", "UTF-8", null),
                new XElement(ns2 + "Document",
                    new XAttribute(ns + "schemaLocation", "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd pain.001.001.03.ch.02.xsd"),
                    new XAttribute(XNamespace.Xmlns + "xsi", ns.NamespaceName),
                    new XElement("CstmrCdtTrfInitn",
                        new XElement("GrpHdr",
                            new XElement("MsgId", randomIdRoot),
                            new XElement("CreDtTm", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff")),
                            new XElement("NbOfTxs", container.NumTrx),
                            new XElement("CtrlSum", container.TrxSum.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)),
                            new XElement("InitgPty",
                                new XElement("Nm", container.Title),
                                new XElement("CtctDtls",
                                    new XElement("Nm", container.ContactName),
                                    new XElement("Othr", container.ContactAngabe)
                                    )
                                )),
                         new XElement("PmtInf",
                            new XElement("PmtInfId", randomIdRoot),
                            new XElement("PmtMtd", "TRF"),
                            new XElement("BtchBookg", true),
                            new XElement("ReqdExctnDt", container.Valuta.ToString("yyyy-MM-dd")),
                            new XElement("Dbtr",
                                new XElement("Nm", container.AccountOwner)),
                            new XElement("DbtrAcct",
                                new XElement("Id",
                                    new XElement("IBAN", container.AccountIBan))),
                            new XElement("DbtrAgt",
                                new XElement("FinInstnId",
                                    new XElement("BIC", container.AccountSwift)))
                            )
                        )
                    )
                );

            Byte[] b2 = new Byte[8];
            int numMsg = 0;
            foreach (PaymentRecord record in container.Payments)
            {
                // numMsg counts records from 1 and forms the EndToEndId as the current date plus
                // an eight-digit number, e.g. the third record ends in -00000003.
                numMsg++;
                _rnd.NextBytes(b2);
                // Each transaction gets 8 random bytes as a 16-character hex InstrId.
                string trxId = BitConverter.ToString(b2).Replace("-", "");
                XElement payment = new XElement("CdtTrfTxInf",
                    new XElement("PmtId",
                        new XElement("InstrId", trxId),
                        new XElement("EndToEndId", DateTime.Now.ToString("yyyy-MM-dd") + "-" + numMsg.ToString("00000000"))),
                    new XElement("Amt",
                        new XElement("InstdAmt",
                            new XAttribute("Ccy", record.Currency),
                            record.Amount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))),
                    new XElement("ChrgBr", "SHAR"),
                    new XElement("CdtrAgt",
                        new XElement("FinInstnId",
                            new XElement("BIC", record.Swift))
                        ),
                     new XElement("Cdtr",
                        new XElement("Nm", record.Name)),
                     new XElement("CdtrAcct",
                         new XElement("Id",
                            new XElement("IBAN", record.Iban))),
                      new XElement("RmtInf",
                         new XElement("Ustrd", record.PaymentText))
                    );

                // Records go into the first PmtInf element, the only one the document contains.
                dta.Descendants("PmtInf").First().Add(payment);
            }

            // Descendants runs in document order, so a parent has already received its namespace
            // before its children are visited; each element without a namespace takes its
            // parent's, which carries the pain.001 namespace down from Document.
            foreach (XElement e in dta.Root.Descendants())
            {
                if (e.Name.NamespaceName == "")
                {
                    e.Attributes("xmlns").Remove();
                    e.Name = e.Parent.Name.Namespace + e.Name.LocalName;
                }
            }

            return dta;
        }      

        /// <summary>
        /// Creates the target folder if needed and writes UTF-8 XML indented by two spaces, with
        /// single-quoted attribute values.
        /// </summary>
        public void SaveXmlAsFile(FileInfo file, XDocument dta)
        {
           
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            using (XmlTextWriter w = new XmlTextWriter(file.FullName, Encoding.UTF8))
            {
                w.QuoteChar = '\'';
                w.IndentChar = ' ';
                w.Indentation = 2;                
                w.Formatting = Formatting.Indented;               
                dta.Save(w);
            }
        }
        #endregion
    }

    public class PaymentContainer
    {
        public string Title { get; set; }
        public string AccountOwner { get; set; }
        public string AccountIBan { get; set; }
        public string AccountSwift { get; set; }
        public string ContactName { get; set; }
        public string ContactAngabe { get; set; }
        public DateTime Valuta { get; set; }
        public int NumTrx { get; set; }
        public decimal TrxSum { get; set; }
        public List<PaymentRecord> Payments { get; set; }
    }

    public class PaymentRecord
    {
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public string PaymentText { get; set; }
        public string Iban { get; set; }
        public string Swift { get; set; }
    }
}
