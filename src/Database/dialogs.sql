-- PMain's dialogs: loan repayments of a document (FZeelTulultuud/FZeelTuluh), the day totals report
-- (FPrintDayTotals/repDayTotals*), the tat-alt run (FDoTatalt/FDoTatalt_Loading).

-- Repayments of a document (main_id = full_id); a repayment may be changed or removed only while its status is 2
-- and nothing is paid on it.
create table acc_move (acc_move_id serial primary key, main_id varchar(50) not null, move_date timestamp not null,
  amount numeric(18,2) not null, note varchar(500), user_id int, paid numeric(18,2) not null default 0, status int not null default 2);

-- Read by FZeelTulultuud.
create function pro_orlogo_zeel_tuluvluguu(main_id text) returns table (acc_move_id int, bx529895151 bigint,
  bx529913039 timestamp, bx529907683 text, too_dun_api numeric, bx529895138 text, bx529906223 numeric, bx529906177 int)
language sql stable as
$$ select a.acc_move_id, row_number() over (order by a.move_date, a.acc_move_id), a.move_date, e.emp::text, a.amount, a.note::text,
    a.amount - a.paid, a.status
  from acc_move a left join db_emp_id_vs_emp_name e on e.emp_id = a.user_id where a.main_id = $1 order by a.move_date, a.acc_move_id $$;

create function pro_orlogo_zeel_tuluvluguu_delete(acc_move_id int) returns void language plpgsql as $$
begin
  delete from acc_move a where a.acc_move_id = $1 and a.status = 2 and a.paid = 0;
  if not found then raise exception 'repayment % is paid or gone', $1; end if;
end $$;

-- Day totals: the merchant, the warehouse names, the cashiers (the calling user first) and the sales points.
create table net_base_info (rname varchar(200), radress varchar(300), pass varchar(50));
create view pos_warehouse as select s.store_id as rid, s.name as warehouse from store_info s;
create type report_user as (user_id int, user_name text);
create function sp_delivery_employee_for_report(user_id int) returns setof report_user language sql stable as
$$ select e.emp_id, e.emp::text from db_emp_id_vs_emp_name e where e.is_active order by e.emp_id <> $1, e."order", e.emp_ord, e.emp_id $$;
create function sp_report_warehouses(user_id int) returns table (warehouse_id int, warehouse_name text) language sql stable as
$$ select s.store_id, s.name::text from store_info s where s.is_active order by s."index", s.store_id $$;

-- The sales of one sales point (and cashier = the document's employee, if given) over whole days (isfullday) or
-- the exact date-times: gross, VAT inside the net (10%), discount, net and net without VAT; then the columns the
-- reports read under tokens. tt is taken as sent: nothing tells what its three values select.
create function repdaytotals(date_start timestamp, date_end timestamp, warehouse_id int, cr_id int default null,
  tt int default 0, isfullday boolean default true)
returns table ("Subtotal_Med" numeric, "Tax_Med" numeric, "Discount_Med" numeric, "Total_Med" numeric, "Med_Med" numeric,
  bx529837259 numeric, bx529899618 numeric, bx529899600 numeric, bx529899614 numeric, bx529899596 numeric, bx529837111 numeric)
language sql stable as $$
  select s.gross, round(s.net / 11, 2), s.disc, s.net, s.net - round(s.net / 11, 2), s.net, s.cash, s.card, s.bank, s.credit,
    s.net - s.cash - s.card - s.bank - s.credit
  from (select coalesce(sum(a.gross), 0) as gross, coalesce(sum(a.disc), 0) as disc, coalesce(sum(a.gross - a.disc), 0) as net,
          coalesce(sum(h.cash_paid), 0) as cash, coalesce(sum(h.card_paid), 0) as card,
          coalesce(sum(h.bank_amount), 0) as bank, coalesce(sum(h.credit_amount), 0) as credit
        from d01posmovehead h
        cross join lateral (select coalesce(sum(round(l.quantity * l.price, 2)), 0) as gross,
          coalesce(sum(round(l.quantity * l.discount, 2)), 0) as disc from d02posmoveline l where l.full_id = h.full_id) a
        where h.action_type = 'sale' and h.from_wh_id = $3 and ($4 is null or h.tat_emp_id = $4)
          and case when $6 then h.movedate::date between $1::date and $2::date else h.movedate between $1 and $2 end) s
$$;

-- Tat-alt: a run (header) and its ticked sale lines (doc_id = line id); a line is pulled back once its run has
-- processed it (done_by), and then leaves the candidates.
create table pos_move_tatalt (tatalt_date timestamp primary key, employee_id int);
create table pos_move_tatalt_detail (tatalt_date timestamp references pos_move_tatalt, doc_date timestamp, doc_id int,
  done_by int, primary key (tatalt_date, doc_id));

create function sp_posmove_select() returns table (selected boolean, goods_code text, doc_date timestamp, orgprice numeric,
  quantity numeric, doc_id int) language sql stable as
$$ select false, l.product_id::text, h.movedate, l.price, l.quantity, l.id from d02posmoveline l join d01posmovehead h on h.full_id = l.full_id
  where h.action_type = 'sale' and l.product_id is not null and not exists (select from pos_move_tatalt_detail d where d.doc_id = l.id and d.done_by is not null)
  order by h.movedate, l.id $$;

create function sp_posmove_tatalt(tatalt_date timestamp, doc_date timestamp, doc_id int, employee_id int) returns void
language plpgsql as $$
begin
  if exists (select from pos_move_tatalt_detail d where d.doc_id = $3 and d.done_by is not null) then
    raise exception 'line % is already pulled back', $3;
  end if;
  update pos_move_tatalt_detail d set done_by = $4 where d.tatalt_date = $1 and d.doc_id = $3;
  if not found then raise exception 'line % is not in the run of %', $3, $1; end if;
end $$;

-- Seed: the merchant; two repayments of document 1 (9 000): one of status 2, one paid.
insert into net_base_info values ('Эмийн сан ХХК', 'Улаанбаатар, СБД 1-р хороо', '1234567');
insert into acc_move (main_id, move_date, amount, note, user_id, paid, status) values
  ('1', current_date + 7, 5000, 'Эхний төлөлт', 1, 0, 2), ('1', current_date + 14, 4000, 'Төлөгдсөн', 2, 4000, 3);
