-- actions: PMain's actions on a document: delete and void, receipts and slips, cash order, EMD order rows, report tabs.
-- Hidden names (bx… tokens) are served under the token the caller sends or reads.

-- Card-terminal records of a sale (the payments step may create the table first; only what this step needs is added).
create table if not exists m_move_pump_epos (epos_id int primary key);
alter table m_move_pump_epos add column if not exists full_id varchar(50), add column if not exists add_amount numeric(18,2),
  add column if not exists urlshlah_dugaar varchar(50);
-- Health-insurance order rows of a sale (tulluh_).
create table tulluh_ (id serial primary key, full_id varchar(50) not null, tblt_id int not null, tblt_name varchar(200),
  quantity numeric(18,3) not null, amount numeric(18,2) not null, insurance_amount numeric(18,2) not null default 0);
-- Every delete, void and check run on a document.
create table move_delete_log (id serial primary key, full_id varchar(50), user_id int, action varchar(20), comment varchar(500),
  logged_at timestamp not null default localtimestamp);

-- Delete (remove the document with its lines) or void (keep it, marked, without reversal); a missing document is an error.
create function move_delete(fid text, uid int, note text, remove boolean) returns void language plpgsql as $$
begin
  if not exists (select 1 from d01posmovehead h where h.full_id::text = $1) then
    raise exception 'Баримт олдсонгүй: %', $1;
  end if;
  insert into move_delete_log (full_id, user_id, action, comment) values ($1, $2, case when $4 then 'delete' else 'void' end, $3);
  if $4 then delete from d01posmovehead h where h.full_id::text = $1;
  else update d01posmovehead h set is_locked = 'voided', deleted_user_id = $2, last_upd_by = $3 where h.full_id::text = $1;
  end if;
end $$;

-- action_type -1 with remove_movement 1 deletes; any other pair voids.
create function sp_mebarimt_movement_save(full_id text, user_id int, treasury_opr text default null, action_type int default 0,
  remove_movement int default 0) returns void language sql as
$$ select move_delete($1, $2, $3, $4 = -1 and $5 = 1) $$;
create function details.delete_move(f_id_det text, user_id int, comment text default null) returns void language sql as
$$ select move_delete($1, $2, $3, true) $$;
create function details.delete_move_or(f_id_det text, user_id int, comment text default null) returns void language sql as
$$ select move_delete($1, $2, $3, false) $$;

-- The OF database's checks before a delete: the document must exist; each run is logged.
create function move_delete_check(fid text, uid int, act text) returns void language plpgsql as $$
begin
  if not exists (select 1 from d01posmovehead h where h.full_id::text = $1) then
    raise exception 'Баримт олдсонгүй: %', $1;
  end if;
  insert into move_delete_log (full_id, user_id, action) values ($1, $2, $3);
end $$;
create function sp_mebarimt_movement_perished_log(full_id text, user_id int) returns void language sql as
$$ select move_delete_check($1, $2, 'perished') $$;
create function phrase.delete_verify_bill_in(f_id_det text, user_id int) returns void language sql as
$$ select move_delete_check($1, $2, 'verify') $$;

-- A sale's card-terminal records (one bank slip each).
create function sp_get_rec_prefix_data(full_id text) returns table (epos_id int, add_amount numeric, urlshlah_dugaar text)
language sql stable as
$$ select e.epos_id, e.add_amount, e.urlshlah_dugaar::text from m_move_pump_epos e where e.full_id = $1 order by e.epos_id $$;

-- Read by PMain.PrintExportHandlers.cs for the focused document; only documents with cash.
create function bx529855629(bx529911184 text) returns table (bx529899805 text, bx529915154 int, bx529895044 int,
  bx529852985 numeric, bx529852965 numeric, bx529895138 text, bx529913039 timestamp) language sql stable as
$$ select case when h.is_confirmed then 'bx529899789' end, h.full_id, h.from_wh_id,
    case when h.action_type <> 'sale_return' then h.cash_paid end, case when h.action_type = 'sale_return' then h.cash_paid end,
    coalesce(h.memo, ''), h.movedate
  from d01posmovehead h where h.full_id::text = $1 and h.cash_paid <> 0 $$;

-- Report tabs. Per document: total, paid, the rest as the list counts it (list.sql), e-receipt amount.
create view move_totals as
select h.*, h.full_id::text as id, s.name as store_name, a.amt, p.paid, a.amt - h.cashamount - h.noncashamount - p.paid as rest,
  case when h.ebarimt_id is not null then a.amt else 0 end as barimt_amt
from d01posmovehead h join store_info s on s.store_id = h.from_wh_id
cross join lateral (select round(coalesce(sum(l.quantity * (l.price - l.discount)), 0), 2) as amt from d02posmoveline l where l.full_id = h.full_id) a
cross join lateral (select h.cash_paid + h.card_paid + h.bank_amount + h.credit_amount as paid) p;

-- Branch tab: the documents of the period.
create function acctrans_detail_for_place_downloadjournal(datestart timestamp, dateend timestamp, userid int default null,
  warehouseid int default null) returns table (full_id text, bx529909805 text, store_name text, bill_number text,
  is_paid_show boolean, amount numeric, amount2 numeric, barimt_amount numeric, barimt_amount2 numeric, bx529900467 text)
language sql stable as
$$ select t.id, t.id, t.store_name, t.bill_number, t.rest <= 0, t.amt, t.paid, t.barimt_amt, t.paid - t.barimt_amt, t.ebarimt_id
  from move_totals t where t.movedate::date between $1::date and $2::date and ($4 is null or t.from_wh_id = $4)
  order by t.movedate, t.full_id $$;

-- Stock-count check: per product of the warehouse, counted (value_debit) and sold (value_credit) quantities. bx529838769
-- is taken as sent: nothing tells what its values select.
create function acctrans_select_stockmovementresult(datestart timestamp, dateend timestamp, warehouseid int default null,
  bx529838769 int default null, userid int default null, compid int default null)
returns table (product_id int, product_name text, value_debit numeric, value_credit numeric, amount2 numeric, barimt_amount numeric)
language sql stable as
$$ select l.product_id, max(l.product_name)::text, sum(case when h.action_type = 'count' then l.quantity else 0 end),
      sum(case when h.action_type = 'sale' then l.quantity else 0 end), sum(case when h.action_type = 'sale' then round(l.quantity * (l.price - l.discount), 2) else 0 end),
      sum(case when h.action_type = 'sale' and h.ebarimt_id is not null then round(l.quantity * (l.price - l.discount), 2) else 0 end)
    from d01posmovehead h join d02posmoveline l on l.full_id = h.full_id
    where h.movedate::date between $1::date and $2::date and ($3 is null or h.from_wh_id = $3) and ($6 is null or h.tat_emp_id = $6)
      and l.product_id is not null
    group by l.product_id order by l.product_id $$;

-- Returned / confirmed documents (BackState = returns, CloseState = confirmed, otherwise all).
create function acctrans_select_queryorder(datestart timestamp, dateend timestamp, stockorder text default null, userid int default null)
returns table (full_id text, bill_number text, action_type text, value_debit numeric, value_credit numeric, value_diff numeric,
  amount numeric, amount2 numeric, barimt_amount2 numeric) language sql stable as
$$ select t.id, t.bill_number, t.action_type, t.cash_paid, t.card_paid, t.rest, t.amt, t.paid, t.barimt_amt
  from move_totals t where t.movedate::date between $1::date and $2::date
    and ($3 is null or $3 = 'BackState' and t.action_type = 'sale_return' or $3 = 'CloseState' and t.is_confirmed)
  order by t.movedate, t.full_id $$;

-- Read by PMain.SetB.ListLoaders.cs (LoadSixthList): per sale, its day, sales (value_debit) against paid (value_credit). bx529837759 is
-- taken as sent: nothing tells what it selects.
create function bx529837720(datestart timestamp, dateend timestamp, bx529837759 boolean default false, userid int default null)
returns table (day date, full_id text, value_debit numeric, value_credit numeric, value_diff numeric, amount numeric,
  amount2 numeric, barimt_amount2 numeric) language sql stable as
$$ select t.movedate::date, t.id, t.amt, t.paid, t.rest, t.amt, t.card_paid, t.barimt_amt
  from move_totals t where t.movedate::date between $1::date and $2::date and t.action_type = 'sale' order by t.movedate, t.full_id $$;

-- Documents of the period taken from a warehouse's stock.
create function acctrans_select_fromstock(datestart timestamp, dateend timestamp, userid int default null, warehouseid int default null)
returns table (full_id text, store_name text, action_type text, amount numeric, amount2 numeric) language sql stable as
$$ select t.id, t.store_name, t.action_type, t.amt, t.paid from move_totals t
  where t.movedate::date between $1::date and $2::date and ($4 is null or t.from_wh_id = $4) order by t.movedate, t.full_id $$;

-- Customers' documents (cart of_id, document number of_doc_number) with what is still owed.
create function acctrans_select_customerstock(datestart timestamp, dateend timestamp, userid int default null, warehouseid int default null)
returns table (of_id int, of_doc_number text, full_id text, amount numeric, amount2 numeric, rest numeric) language sql stable as
$$ select t.cart_id, t.bill_number, t.id, t.amt, t.paid, t.rest from move_totals t
  where t.cart_id > 0 and t.movedate::date between $1::date and $2::date and ($4 is null or t.from_wh_id = $4)
  order by t.cart_id, t.movedate $$;
