-- payments: the editor's card-terminal and payment-service requests, receipt rows and their prices, a split card amount,
-- and the queued QPay payment (FQPayInfo). Hidden names (bz… tokens) are served under the token the caller sends or reads.

-- Queued QPay payments, one per document (queue id = full_id).
create table pay_queue (queue_id varchar(50) primary key, userlastname varchar(100), money numeric(18,2), companyname varchar(200),
  companyirdadd varchar(200), matmoney numeric(18,2), ribtaname varchar(100), bankname varchar(100), bankacccountno varchar(50),
  bankkey varchar(50), servicemoney numeric(18,2), remark varchar(500), termno varchar(20), kusernow varchar(20));
create function r_getuserinfo(queueid text) returns setof pay_queue language sql stable as
$$ select * from pay_queue q where q.queue_id = $1 $$;

-- The warehouse's card machines and the card amount each took for the document (the save's cost-centre lines, diffLineID =
-- machine); one row is the plain layout, more rows the split.
create table if not exists pos_machine (id int primary key, store_id int references store_info, name varchar(100) not null);
create or replace function pos_getpayinfo(npcb_id int, full_id text default null)
returns table (pos_machine_id int, name text, amt numeric, ndvat_amt_addtional numeric, is_deleted boolean, "diffLineID" int,
  "costCenterLineID" int) language sql stable as
$$ select m.id, m.name, a.amt, a.amt, false, m.id, null::int from pos_machine m
  cross join lateral (select coalesce(sum(l.amount), 0) as amt from d02posmoveline l where l.full_id::text = $2 and l.difflineid = m.id) a
  where m.store_id = $1 order by m.id $$;

-- Card-terminal records of a sale (actions.sql adds what the list's slips need); the editor's request list is a view of them.
create table if not exists m_move_pump_epos (epos_id int primary key);
create sequence m_move_pump_epos_seq start 90001;
alter table m_move_pump_epos add column if not exists full_id varchar(50), add column if not exists add_amount numeric(18,2),
  add column if not exists urlshlah_dugaar varchar(50), add column if not exists doc_date timestamp default localtimestamp,
  add column if not exists bill_type varchar(20) default 'S_CASH', add column if not exists is_void boolean not null default false,
  add column if not exists is_block boolean not null default false, add column if not exists txt_uuid varchar(50),
  add column if not exists client_desc varchar(200), add column if not exists void_desc varchar(200),
  add column if not exists txt_response text, add column if not exists forder_id int, add column if not exists ddtd varchar(50),
  add column if not exists lottery varchar(50), add column if not exists tin varchar(50), add column if not exists org_reg_no varchar(50),
  add column if not exists merchant_id varchar(50), add column if not exists org_name varchar(200), add column if not exists customer_tin varchar(50),
  add column if not exists customer_name varchar(200), add column if not exists is_org varchar(50), add column if not exists original_id varchar(200),
  add column if not exists allorun_dugaar varchar(200), add column if not exists easy_receipt_id varchar(50),
  add column if not exists taxpayer_office varchar(50), add column if not exists ebarimteposid varchar(50);
create view epos_kanb_request_v as
select e.epos_id as id, e.doc_date, not e.is_block as is_success, e.is_block, case when e.is_void then 'Цуцалсан' else 'Амжилттай' end as status_name,
  e.add_amount as amount, case when e.is_block then 0 else e.add_amount end as payed_amount, e.client_desc, e.void_desc, e.txt_response,
  e.txt_response as txt_dump, e.customer_tin as customer_vat_no, e.full_id as t1_full_id, e.txt_uuid, e.is_void, e.bill_type
from m_move_pump_epos e;
-- A terminal void: a new record (S_CASH_V) of the voided one.
create function pr_m_move_pump_epos_insert(epos_id int, forder_id int, urlshlah_dugaar text, ddtd text, lottery text, tin text,
  org_reg_no text, bx529886366 text, org_name text, customer_tin text, customer_name text, is_org text, original_id text,
  allorun_dugaar text, easy_receipt_id text, full_id text, taxpayer_office text, add_amount numeric, ebarimteposid text)
returns void language sql as
$$ insert into m_move_pump_epos (epos_id, forder_id, urlshlah_dugaar, ddtd, lottery, tin, org_reg_no, merchant_id, org_name, customer_tin,
    customer_name, is_org, original_id, allorun_dugaar, easy_receipt_id, full_id, taxpayer_office, add_amount, ebarimteposid, bill_type)
  values (nextval('m_move_pump_epos_seq'), $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18, $19, 'S_CASH_V');
  update m_move_pump_epos e set is_void = true where e.epos_id = $1 $$;

-- Payment-service (Digipay) requests of a sale.
create table dgpy_request_v (id serial primary key, t1_full_id varchar(50) not null, objectid varchar(50), doc_date timestamp not null default localtimestamp,
  is_success boolean not null default true, message varchar(200), total_amount numeric(18,2), total_bank_fee numeric(18,2) default 0,
  total_vat numeric(18,2) default 0, total_city_tax numeric(18,2) default 0, client_desc varchar(200), is_void boolean not null default false,
  bill_type varchar(20) not null default 'TRANSFER');

-- Receipt rows of a document (Manage.Refresh.cs reads them into NdJorTable, the orders into LookUpTable); pos_move_detail keeps
-- each row's order, amount and amount_main.
create table pos_order (pos_order_id int primary key, pos_ajiltan_kod varchar(50), bz69695508 int not null default 0, order_quantity_id int,
  bz69702675 numeric(18,2) not null, bz69702874 numeric(18,2) not null);
create table pos_move_nd (id serial primary key, full_id int not null, pos_order_id int references pos_order, pos_ajiltan_kod varchar(50),
  bz69695508 int not null default 0, quantity numeric(18,3) not null);
create table pos_move_detail (npmd_id int references pos_move_nd on delete cascade, pos_order_id int references pos_order,
  amount numeric(18,2) not null, amount_main numeric(18,2) not null, primary key (npmd_id));
-- Read by Manage.Refresh.cs (NdJorTable).
create function bz69718152(bz69709106 text) returns table (id int, pos_order_id int, pos_ajiltan_kod text, bz69695508 int, quantity numeric,
  bz69696329 numeric, bz69696293 numeric, bz69702675 numeric, bz69702874 numeric, discount_amount numeric) language sql stable as
$$ select n.id, coalesce(d.pos_order_id, n.pos_order_id), n.pos_ajiltan_kod, n.bz69695508, n.quantity, d.amount, d.amount_main, d.amount * n.quantity,
    d.amount_main * n.quantity, (d.amount - d.amount_main) * n.quantity
  from pos_move_nd n left join pos_move_detail d on d.npmd_id = n.id
  where n.full_id::text = $1 order by n.id $$;
-- Set B's twin of the editor's re-price: a row's (epos_id) new order (row_id), amount and amount_main.
create function pr_m_move_invoice_update_row_update(epos_id int, row_id int, amount_debit numeric, amount_credit numeric) returns void
language sql as $$ update pos_move_detail set pos_order_id = $2, amount = $3, amount_main = $4 where npmd_id = $1 $$;
create function bz69718381(bz69709106 text) returns setof pos_order language sql stable as
$$ select * from pos_order o order by o.pos_order_id $$;

-- Seed: a queued payment of document 2; document 5's card amount shared by the two machines of store 2;
-- card-terminal records of document 2 (a sale, a voided sale); store 2 prepares orders and has the extra page, so document 5
-- shows its payment-service requests (a transfer, a voided one); receipt rows of document 1.
insert into pay_queue values ('2', 'Болд', 30000, 'Номин ХХК', 'Сүхбаатар дүүрэг', 27000, 'Төв', 'Хаан банк', '5001234567',
  'KHAN', 300, 'QPay төлбөр', 'T-01', 'U-07');
insert into pos_machine values (1, 1, 'Касс 1'), (2, 2, 'Салбар касс А'), (3, 2, 'Салбар касс Б') on conflict do nothing;
insert into d02posmoveline (full_id, difflineid, amount, user_id) values (5, 2, 4000, 1), (5, 3, 3000, 1);
insert into m_move_pump_epos (epos_id, full_id, add_amount, urlshlah_dugaar, bill_type, is_void, txt_uuid, client_desc, customer_tin) values
  (9001, '2', 10000, 'T-201', 'S_CASH', false, 'uuid-9001', 'Карт 4111', '4111********1111'),
  (9002, '2', 2000, 'T-202', 'S_CASH', true, 'uuid-9002', 'Карт 5222', '5222********2222');
update store_info set is_preparation_wh = true, is_complex_partner = true where store_id = 2;
insert into dgpy_request_v (t1_full_id, objectid, message, total_amount, client_desc, is_void, bill_type) values
  ('5', 'DG-1', 'Амжилттай', 5000, 'Digipay 8811', false, 'TRANSFER'), ('5', 'DG-2', 'Буцаасан', 1000, 'Digipay 8811', true, 'S_CASH_V');
insert into pos_order values (1, 'K1', 0, 1, 1000, 800), (2, 'K1', 0, 1, 1200, 900), (3, 'K2', 1, 2, 500, 500);
insert into pos_move_nd (full_id, pos_order_id, pos_ajiltan_kod, bz69695508, quantity) values (1, 1, 'K1', 0, 3), (1, 3, 'K2', 1, 1);
insert into pos_move_detail values (1, 1, 1000, 800), (2, 3, 500, 500);
