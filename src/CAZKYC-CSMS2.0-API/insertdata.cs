/*
 * Turns per-client brokerage values into literal SQL INSERT statements for slab tables, without
 * executing them. brokinsert walks each Brok in the dictionary and escapes its text fields through
 * Quoted. It then appends statements for a fixed list of exchange or contract codes chosen by the
 * segment name. Each stmts pairs one statement with its segment for a caller to run. The client
 * property ends as the code of the last entry enumerated.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBREREX
{
    /// <summary>
    /// Every field except segment is spliced into SQL text; segment is only compared and copied,
    /// never inserted into a statement.
    /// </summary>
    public class Brok
    {
        public string segment { get; set; }
        public string Job { get; set; }
        public string jobmin { get; set; }
        public string delv{get;set;}
        public string delvmin{get;set;}
        public string code { get; set; }
        public string Date { get; set; }
    }

    public class brokinsert
    {
        public List<stmts> stmt { get; set; }
        public string Segment { get; set; }
        public string client { get; set; }
        /// <summary>
        /// Dictionary keys are ignored; the order of Values sets the statement order. An empty
        /// dictionary leaves stmt empty and client null, and the Segment property is never set
        /// here.
        /// </summary>
        public brokinsert(Dictionary<string,Brok> dic)
        {
            this.stmt = new List<stmts>();
            string[] segmentarr;
            foreach (Brok item in dic.Values)
            {
                this.client = item.code;
                // Works on an escaped copy, so the caller's Brok objects are left unchanged.
                Brok br = Quoted(item);
                // Segment names are compared exactly and case-sensitively; any other name adds no
                // statements.
                if (br.segment == "Equity Cash")
                {
                     // Ten codes with two rows each give 20 statements per client.
                     segmentarr = "BA,BH,BK,BO,BR,NA,NH,NK,NN,NW".Split(',');
                    foreach (var seg in segmentarr)
                    {
                        stmts st = new stmts();
                        st.segment = br.segment;
                        // For NN and BR, the NN row uses Job and jobmin and the DL row uses delv
                        // and delvmin; every other code uses delv and delvmin for both rows.
                        if (seg == "NN" || seg=="BR")
                        {
                            st.Statment = "insert into slabmast(slb_stn, slb_clientcd, slb_broktype, slb_fixedbrk,slb_minbrok,datefr,dateto, last_update_date)" +
                                " values('" + seg + "','" + br.code + "','NN','" + br.Job + "','" + br.jobmin + "','01 - apr - 2000','31 - dec - 2050','"+br.Date+"')";

                            this.stmt.Add(st);
                            stmts stn = new stmts();
                            stn.segment = br.segment;
                            stn.Statment = "insert into slabmast(slb_stn, slb_clientcd, slb_broktype, slb_fixedbrk,slb_minbrok,datefr,dateto, last_update_date)" +
                                " values('" + seg + "','" + br.code + "','DL','" + br.delv + "','" + br.delvmin + "','01 - apr - 2000','31 - dec - 2050','"+br.Date+"')";

                            this.stmt.Add(stn);


                        }
                        else
                        {
                            st.Statment = "insert into slabmast(slb_stn, slb_clientcd, slb_broktype, slb_fixedbrk,slb_minbrok,datefr,dateto, last_update_date)" +
                               " values('" + seg + "','" + br.code + "','NN','" + br.delv + "','" + br.delvmin + "','01 - apr - 2000','31 - dec - 2050','" + br.Date + "')";

                            this.stmt.Add(st);
                            stmts stn = new stmts();
                            stn.segment = br.segment;
                            stn.Statment = "insert into slabmast(slb_stn, slb_clientcd, slb_broktype, slb_fixedbrk,slb_minbrok,datefr,dateto, last_update_date)" +
                                " values('" + seg + "','" + br.code + "','DL','" + br.delv + "','" + br.delvmin + "','01 - apr - 2000','31 - dec - 2050','" + br.Date + "')";

                            this.stmt.Add(stn);
                        }

                        
                    }
                }
                else if (br.segment == "Future and Option")
                {
                     // Eight contract codes give one fobrokslab row each.
                     segmentarr = "FUTIDXNIFTY,INDFUTSENSEX,EQUFUTSEN,INDOPTSENSEX,OPTIDXNIFTY,EQUOPT,OPTSTK,FUTSTKNIFTY".Split(',');
                    foreach (var seg in segmentarr)
                    {
                        string exch = "NSE";
                        // INDFUTSENSEX, EQUFUTSEN, INDOPTSENSEX and EQUOPT map to BSE; the other
                        // four codes, including FUTIDXNIFTY, contain neither substring and stay
                        // NSE.
                        if (seg.Contains("EQ") || seg.Contains("IND"))
                        {
                            exch = "BSE";
                        }
                        // The four codes containing OPT get null buy and sell columns, a fixedbrok
                        // of 0 and delv in minlot. The other four fill all four buy and sell
                        // columns with Job and put delv in fixedbrok.
                        if (seg.Contains("OPT"))
                        {
                            stmts st = new stmts();
                            st.segment = br.segment;
                            st.Statment = "INSERT INTO fobrokslab(slbfrom,slbto, slb_contract, slb_broktype, buyopen,sellopen, buyclose, sellclose, fixedbrok, optionexpiry,minlot,maxlot,exchange,last_update_date,SLB_CLIENTCD)" +
                                " values('01-apr-2000', '31-dec-2050', '" + seg + "', 'NN',null,null,null,null, 0, 0, '" + br.delv + "',  0, '" + exch + "', '"+br.Date+"','" + br.code + "')";

                            this.stmt.Add(st);
                        }
                        else
                        {
                            stmts st = new stmts();
                            st.segment = br.segment;
                            st.Statment = "INSERT INTO fobrokslab(slbfrom,slbto, slb_contract, slb_broktype, buyopen,sellopen, buyclose, sellclose, fixedbrok, optionexpiry,minlot,maxlot,exchange,last_update_date,SLB_CLIENTCD)" +
                                " values('01-apr-2000', '31-dec-2050', '" + seg + "', 'NN','" + br.Job + "','" + br.Job + "','" + br.Job + "','" + br.Job + "', '" + br.delv + "',  0, 0, 0, '" + exch + "', '"+br.Date+"','" + br.code + "')";

                            this.stmt.Add(st);
                        }

                        
                    }

                }
                else if (br.segment == "Commodity")
                {
                   
                     // Two exchanges with two rows each: an AllTyp row carrying Job in fixedbrok,
                     // fixmin and optionexpiry, and an OPTFUT row carrying delv in unitperlot.
                     // Date is not written to this table.
                     segmentarr = "MCX,NCDEX".Split(',');
                    foreach (var seg in segmentarr)
                    {
                        stmts st = new stmts();
                        st.segment = br.segment;
                        st.Statment = "insert into cobrokslab(slbfrom,slbto, slb_clientcd, slb_broktype, fixedbrok, fixmin,optionexpiry,exchange,slb_instrument, unitperlot, slb_percontract)" +
                            " values('01-apr-2000','31-dec-2050','" + br.code + "','NN','" + br.Job + "','" + br.Job + "','" + br.Job + "','" + seg + "','AllTyp', 0, 0)";

                        this.stmt.Add(st);
                        stmts stLot = new stmts();
                        stLot.segment = br.segment;
                        stLot.Statment = "insert into cobrokslab(slbfrom, slbto, slb_clientcd, slb_broktype, fixedbrok, fixmin, optionexpiry, exchange, slb_instrument, unitperlot, slb_percontract)" +
                            " values('01-apr-2000', '31-dec-2050', '" + br.code + "', 'NN', 0, 0, 0, '" + seg + "', 'OPTFUT', '" + br.delv + "',0)";

                        this.stmt.Add(stLot);

                    }
                   
                }
                else if (br.segment == "Currency" )
                {

                     // Same shape as the commodity rows, but in fxbrokslab with an OPTCUR second
                     // row, across three exchanges, giving six statements.
                     segmentarr = "NSE,BSE,MCXSE".Split(',');
                    foreach (var seg in segmentarr)
                    {
                        stmts st = new stmts();
                        st.segment = br.segment;
                        st.Statment = "insert into fxbrokslab(slbfrom,slbto, slb_clientcd, slb_broktype, fixedbrok, fixmin,optionexpiry,exchange,slb_instrument, unitperlot, slb_percontract)" +
                            " values('01-apr-2000','31-dec-2050','" + br.code + "','NN','" + br.Job + "','" + br.Job + "','" + br.Job + "','"+seg+"','AllTyp', 0, 0)";
                        this.stmt.Add(st);
                        stmts stLot = new stmts();
                        stLot.segment = br.segment;
                        stLot.Statment = "insert into fxbrokslab(slbfrom, slbto, slb_clientcd, slb_broktype, fixedbrok, fixmin, optionexpiry, exchange, slb_instrument, unitperlot, slb_percontract)" +
                            " values('01-apr-2000', '31-dec-2050', '" + br.code + "', 'NN', 0, 0, 0, '" + seg + "', 'OPTCUR', '" + br.delv + "',0)";

                        this.stmt.Add(stLot);
                    }
                   
                    
                }


    }

        }

        /// <summary>
        /// Doubling quotes keeps a value such as O'Neil inside its SQL literal as O''Neil; null is
        /// returned as it is and concatenates as empty text, giving ''.
        /// </summary>
        private static string Quote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns a new Brok with every SQL-bound field escaped; segment is copied as it is.
        /// </summary>
        private static Brok Quoted(Brok source)
        {
            return new Brok
            {
                segment = source.segment,
                Job = Quote(source.Job),
                jobmin = Quote(source.jobmin),
                delv = Quote(source.delv),
                delvmin = Quote(source.delvmin),
                code = Quote(source.code),
                Date = Quote(source.Date)
            };
        }

    }
    public class stmts
    {
        public string segment { get; set; }
        public string Statment { get; set; }
    }
}
