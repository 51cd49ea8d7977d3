-- The document editor (Manage): warehouse picker, partners and carts, the document's header load, save
-- (payments, terms, cost-centre lines), the date/number checks, and removing a new document's lines on cancel.

-- Warehouse permissions the picker (__wh_secure_info) returns; the flags named by tokens are read by Manage and the line editor.
alter table store_info add column if not exists regno varchar(20), add column if not exists is_preparation_wh boolean not null default false,
  add column if not exists is_complex_partner boolean not null default false, add column if not exists can_edit boolean not null default true,
  add column if not exists can_confirm boolean not null default true, add column if not exists can_partner boolean not null default true,
  add column if not exists can_report boolean not null default true, add column if not exists can_base_amount boolean not null default false,
  add column if not exists bz69718270 boolean not null default false, add column if not exists bz69648066 boolean not null default false,
  add column if not exists bz69644399 boolean not null default false, add column if not exists bz69644604 boolean not null default false;
create table if not exists user_warehouse (user_id int, store_id int references store_info, primary key (user_id, store_id));

-- Header: the payments (Save_Tulult) and terms (SaveTerms) the editor stores besides the INSERT's columns.
alter table d01posmovehead add column if not exists change_amount numeric(18,2) not null default 0,
  add column if not exists acc_emp_id int, add column if not exists cost_center_id int, add column if not exists credit_due_date timestamp;

-- Lines: a product line has a product; the save's cost-centre/debt lines (no product) share the table.
-- A new document's lines have no full_id yet: they carry the editor's start time until the save.
alter table d02posmoveline alter column full_id drop not null, alter column quantity set default 0, alter column price set default 0,
  add column if not exists systemdate timestamp, add column if not exists user_id int, add column if not exists difflineid int,
  add column if not exists change_cost_center_line_id int, add column if not exists amount numeric(18,2), add column if not exists wh_id int,
  add column if not exists cost_center_id int, add column if not exists accuser_id int;

create or replace view pos_move_line_list as
select l.full_id::text as full_id, l.id as "ID", l.product_id, l.product_name, l.quantity, l.price, l.price - l.discount as real_price,
  round(l.quantity * (l.price - l.discount), 2) as amount, l.price as bz69718189, l.quantity as bz69707927, l.discount as bz69718161,
  l.bx5299038961, l.bx5299038962, l.bx5299038963, l.bx5299038964,
  l.bx5299038965, l.id as d02posmoveline_id, l.systemdate, l.user_id
from d02posmoveline l where l.product_id is not null;

-- The lines: by document, or for a new document (no id) the lines made since the editor opened (its start time).
create or replace function bz69718237(bz69709106 text, bz69699064 timestamp default null, bz69711724 int default null,
  bz69711102 int default null, bz69712427 timestamp default null, bz69718198 boolean default null)
returns setof pos_move_line_list language sql stable as
$$ select * from pos_move_line_list v where v.full_id = $1 or $1 is null and v.full_id is null and v.systemdate = $2 order by v."ID" $$;

-- Cancelling a new document removes the lines made since the editor opened.
create or replace function tmr_day_blocking_calendar_delete(date_hodolgoon timestamp) returns void language sql as
$$ delete from d02posmoveline where full_id is null and systemdate = $1 $$;

-- Partners and carts.
create table if not exists acc_cart (id int primary key, name varchar(100) not null, regno varchar(20), org_name varchar(200),
  warehouse_id int, discount_percent numeric(5,2) not null default 0, customer_id int, rest_amount numeric(18,2) not null default 0);
-- The editor loads partners by the document id as text (an empty id, a new document, compares as 0, as SQL Server converts it)
-- and reloads them by the warehouse id.
create or replace view acc_cart_ref_v as select id, name, rest_amount, regno, org_name as orgname,
  case when warehouse_id = 0 then '' else warehouse_id::text end as warehouse_id from acc_cart;
create or replace view acc_cart_v as select id, name, discount_percent, customer_id from acc_cart;

-- The source-warehouse picker: the user's warehouses (all active ones when the user has none listed) and their permissions.
create or replace function __wh_secure_info(user_id int, module text, filter text)
returns table (id int, "ViewValue" text, is_preparation_wh boolean, is_complex_partner boolean, can_nehemjleh_xergeleh boolean,
  can_nehemjleh_ustgah boolean, can_batalgaajuulah boolean, can_nehemjleh_tailan boolean, can_nehemjleh_undsendun_xergeleh boolean,
  bz69718270 boolean, bz69648066 boolean, bz69644399 boolean, bz69644604 boolean)
language sql stable as $$
  select s.store_id, s.name, s.is_preparation_wh, s.is_complex_partner, s.can_edit, s.can_confirm, s.can_partner, s.can_report,
    s.can_base_amount, s.bz69718270, s.bz69648066, s.bz69644399, s.bz69644604
  from store_info s
  where s.is_active and s.name like $3 and (s.store_id in (select w.store_id from user_warehouse w where w.user_id = $1)
    or not exists (select 1 from user_warehouse w where w.user_id = $1))
  order by s."index"
$$;

-- The header as the editor reads it back (names as the caller reads them); the receipt number comes from the
-- receipt import (document 1 of the seed has one).
alter table d01posmovehead add column if not exists nd_receipt_number varchar(50);
update d01posmovehead set nd_receipt_number = 'ND-1' where full_id = 1;
create or replace function callasp21bill_select(main_id text)
returns table (from_wh int, descr text, transaction_date timestamp, srok text, comment text, ndatnnumber text, tran_note text,
  printout_alldrug_sum text, internal_note text, total_shipment_cost text, subsidy_sum_print text, return_value_margin text,
  receipt_code text, ndatndate timestamp, "isTransFerred" int, "noSendReason" text, from_warehouse int, pos int, emp int, cart int,
  regno text, date_b text, cost_b text, cost_a text, guest_id numeric, discount_b numeric, discount_e numeric, cost numeric,
  vat_sum numeric, date_add_dt numeric, change_sum numeric, confirmed_emp_id int, created_by_emp_id int, created_by_dbl_emp_id int,
  date_zahialga timestamp, "FORMREPORTNUMB" text, "INVOICENO" text, description text, access_role_id timestamp, "isPromo" text,
  "isConfirmed" int, editor_emp_id int)
language sql stable as $$
  select h.accuser_id, h.acccardnumber, h.movedate, h.memo, h.refcompanyname, h.nd_receipt_number, null, null, null, null, null, null, null, null::timestamp,
    null::int, null, h.from_wh_id, null::int, h.tat_emp_id, nullif(h.cart_id, 0), null, null, null, null, h.noncashamount, h.cashamount,
    h.cash_paid, h.card_paid, h.bank_amount, h.credit_amount, h.change_amount, h.acc_emp_id, h.cost_center_id, null::int,
    h.credit_due_date, h.bill_number, null, null, null::timestamp, null, h.is_confirmed::int, null::int
  from d01posmovehead h where h.full_id::text = $1
$$;

-- A sale's lines handed over to a new document (by product code, stamped with the editor's start time), and the
-- promotion mark the editor reads on open.
create table if not exists nomin_hodolgoon_mtbl (nn_hodolgoon varchar(50), ispromo varchar(50));
create or replace function nomin_hodolgoon_mtbl_insert(nn_hodolgoon text, date_hodolgoon timestamp, iut_hodolgoon text, negj_hodolgoon text,
  ner_hodolgoon text, too_hodolgoon numeric, zardal_hodolgoon numeric, niit_zardal_hodolgoon numeric, ajiltan_id_hodolgoon int, comment text,
  hasah text, olgogdson_too numeric, date_zahialga timestamp, zahialsan text, uldegdel_too numeric, is_ignore_hasah_strict boolean,
  create_desc text) returns void language plpgsql as $$
begin
  insert into d02posmoveline (full_id, systemdate, user_id, product_id, product_name, quantity, price)
  select nn_hodolgoon::int, date_hodolgoon, ajiltan_id_hodolgoon, p.id, ner_hodolgoon, too_hodolgoon, zardal_hodolgoon
  from t_products p where p.code = iut_hodolgoon;
end $$;

-- Read by Manage.Refresh.cs into its headerTable.
create or replace function bz69718328(bz69709106 text)
returns table (bz69718431 text, bz69718416 text, bz69719649 text, bz69719633 text, bz69719629 text, bz69719610 text, bz69719596 text,
  bz69719559 text, bz69719795 text, bz69719788 text, bz69719748 text)
language sql stable as $$
  select null::text, h.user_id::text, u.emp, h.tat_emp_id::text, t.emp, h.acc_emp_id::text, a.emp, h.user_id::text,
    h.tat_emp_id::text, h.acc_emp_id::text, h.cost_center_id::text
  from d01posmovehead h left join db_emp_id_vs_emp_name u on u.emp_id = h.user_id
    left join db_emp_id_vs_emp_name t on t.emp_id = h.tat_emp_id left join db_emp_id_vs_emp_name a on a.emp_id = h.acc_emp_id
  where h.full_id::text = $1
$$;

-- Family A's twin of bx529903880 (Manage.Refresh.cs and PMain.cs read it).
create or replace function bz69719207() returns table (bz69707940 text) language sql stable as
$$ select c.name from pos_move_columns c order by c.id $$;

-- The side grid: the document's cost-centre and debt lines.
create or replace function bz69719731(bz69709106 text)
returns table (id int, difflineid int, change_cost_center_line_id int, wh_id int, amount numeric) language sql stable as
$$ select l.id, l.difflineid, l.change_cost_center_line_id, l.wh_id, l.amount from d02posmoveline l
   where l.full_id::text = $1 and l.product_id is null order by l.id $$;

-- KernelGetMaxMoveID(): the date of the latest document (no earlier date may be saved);
-- KernelGetMaxMoveID(warehouse): the registration number of the warehouse's own company.
create or replace function kernelgetmaxmoveid() returns timestamp language sql stable as $$ select max(movedate) from d01posmovehead $$;
create or replace function kernelgetmaxmoveid(wh int) returns text language sql stable as $$ select regno from store_info where store_id = $1 $$;

-- The credit already repaid on the document (the credit may not go below it).
create or replace function pos_move_last_zeelusd(full_id text) returns table (zeel_usd numeric) language sql stable as
$$ select h.credit_amount from d01posmovehead h where h.full_id::text = $1 and h.credit_amount > 0 $$;

-- Save_Tulult: the payments, cash net of the change given back (a shortfall is no change); on the first save it also
-- takes over the lines made since the editor opened.
create or replace function pos_move_uzuulelt_uurchloh(cashamount numeric, noncashamount numeric, cashamountnovat numeric, zeel_usd numeric,
  firstremainder_zeelus numeric, full_id text, user_id int, delete_line_cos_name boolean) returns void language sql as $$
  update d02posmoveline l set full_id = h.full_id from d01posmovehead h
    where h.full_id::text = $6 and l.full_id is null and l.systemdate = h.systemdate;
  update d01posmovehead set cash_paid = $1 + least($5, 0), card_paid = $2, bank_amount = $3, credit_amount = $4,
    change_amount = greatest($5, 0) where d01posmovehead.full_id::text = $6;
$$;

-- SaveTerms: cashier, cost centre and the credit's due date.
create or replace function pos_move_first_acc_dtl_upd(full_id text, accurer_emp_id int, cost_center_id int, zeel_usd numeric,
  firstzeelusd_en timestamp, user_id int, delete_line_cos_name boolean) returns void language sql as $$
  update d01posmovehead set acc_emp_id = $2, cost_center_id = $3, credit_due_date = $5 where d01posmovehead.full_id::text = $1;
$$;

-- Seed: the own company's number of the main store, a store that may not confirm, partners/carts.
update store_info set regno = '5317878' where store_id = 1;
update store_info set can_report = false where store_id = 1;
update store_info set can_confirm = false where store_id = 2;
insert into acc_cart values (11, 'Энгийн харилцагч', null, null, 1, 0, null, 50000), (12, 'Хан Трейд', '2659123', 'Хан Трейд ХХК', 0, 0, 12, 100000),
  (13, 'Салбарын карт', null, null, 2, 10, null, 20000);
